/*
 * Routes the editor window's menu clicks to document, command, language, view, dialog and link
 * actions by comparing each clicked item's header with labels from PropertyPaths.LookupKeyField. A
 * second handler applies a named effect to pendingItem on whichever timeline ActivePlayer selects,
 * and turns a localized effect label back into its AttributeNames name first. The handlers share
 * window state: pendingItem, ActiveTool, ActivePlayer, currentFilePath, lastDialogResult and
 * ItemKind.QueueItems. External.Dispatcher.ItemUpdated is subscribed only when the window's Loaded
 * event runs OnWindowLoaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Dialogs;
using App.Tree;
using SettingsLookup;

using CanvasDialogs;

using Albums;
using Bitmaps;

using Formulas;
using Languages;

using App.Strings;

using External;
using System.Windows.Media.Animation;
using System.Timers;

namespace CanvasEditor
   {
   partial class EditorWindow : Window
      {
    /// <summary>
    /// Works as one if/else-if chain, so the first branch that matches wins. Any header that
    /// matches no branch falls to the final else and switches the panel layout.
    /// </summary>
    private void OnMenuItemClick ( object sender, RoutedEventArgs e )
       {
       // Both casts throw if sender is not a MenuItem or Header is a non-string object. A null
       // Header passes the cast and matches no lookup label.
       MenuItem item = (MenuItem)sender;
       String header = (String)item.Header;
       if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuNew ))
          {
          ResetDocument2 ( );
          }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuOpen ))
         {
         OpenDocument ( );
         }
      else if ( item == fileMenuItem2 )
         {
         // This branch tests the item reference rather than its header. A fileMenuItem2 whose
         // header equals the New or Open label reaches those earlier branches instead.
         RefreshDiagram ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuSaveAs ))
         {
         SaveAs ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuReset ))
         {
         ResetDocument ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuClose ))
         {
         ConfirmClose ( );
         }
      else if ( header == AttributeNames . CommandA )
         {
         // CommandA and CommandB compare the header with the raw AttributeNames value, not with a
         // looked-up label, so only that exact text matches.
         RunCommandA ( );
         }
      else if ( header == AttributeNames . CommandB )
         {
         RunCommandB ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . CommandC ))
         {
         RunCommandC ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . CommandD ))
         {
         RunCommandD ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . CommandE ))
         {
         RunCommandE ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuLoadDiagram ))
         {
         LoadDiagram ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuReload ))
         {
         // Reopens currentFilePath with false as the second argument. The Open File branch below
         // passes true for a path picked in the dialog.
         OpenFile ( currentFilePath, false );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuOpenFile ))
         {
         System . Windows . Forms . OpenFileDialog dialog = new System . Windows . Forms . OpenFileDialog ( );
         dialog . Filter = Strings2 . TextCatalog . GetText(6300);
         // FilterIndex is 1-based in WinForms, so 1 selects the first filter in the catalog
         // string.
         dialog . FilterIndex = 1;
         dialog . Multiselect = false;
         dialog . ReadOnlyChecked = false;
         // Cancel or any result other than OK returns here, before OpenFile runs, so the current
         // document stays loaded.
         if ( dialog . ShowDialog ( ) != System . Windows . Forms . DialogResult . OK )
            return;
         OpenFile ( dialog . FileName, true );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . CommandF ))
         {
         RunCommandF ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . CommandG ))
         {
         RunCommandG ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuReparent ))
         {
         ReparentSelection ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . CommandH ))
         {
         RunCommandH ( );
         }
      else if ( header == AttributeNames . DefaultLanguage )
         {
         PercentFormula messageDialog = new PercentFormula(new Rect(0, 0, 400, 130), AttributeNames . LanguageChangedMessage, PercentFormula . DialogIcon . Information, PercentFormula . DialogButtons . OkDefault);
         messageDialog . ShowDialog ( );
         // Stores which language was chosen after the dialog closes: DefaultLanguage here,
         // AlternateLanguageKey in the next branch.
         lastDialogResult = AttributeNames . DefaultLanguage;
         }
      else if ( header == FallbackSettings . AlternateLanguage )
         {
         PercentFormula messageDialog = new PercentFormula(new Rect(0, 0, 300, 130), AttributeNames . LanguageChangedMessage, PercentFormula . DialogIcon . Information, PercentFormula . DialogButtons . OkAlternate);
         messageDialog . ShowDialog ( );
         lastDialogResult = AttributeNames . AlternateLanguageKey;
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . SplitViewStart ) + Strings2 . TextCatalog . GetText(6436) + PropertyPaths . LookupKeyField ( AttributeNames . SplitViewEnd ))
         {
         // Makes ScrollViewport and rightGutter visible and collapses XTHJGhumPO and tmid37BIBQ.
         // The final else does the reverse, and each case calls UpdatePanels after changing
         // visibility.
         ScrollViewport . Visibility = Visibility . Visible;
         rightGutter . Visibility = Visibility . Visible;
         XTHJGhumPO . Visibility = Visibility . Collapsed;
         tmid37BIBQ . Visibility = Visibility . Collapsed;
         UpdatePanels ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . CanvasSizeStart ) + Strings2 . TextCatalog . GetText(6442) + PropertyPaths . LookupKeyField ( AttributeNames . CanvasSizeEnd ))
         {
         CanvasDialog canvasDialog = new CanvasDialog ( );
         // Preloads the dialog only when a canvas already exists, so a first use opens it empty.
         if ( ItemKind . QueueItems != null )
            canvasDialog . LoadCanvas ( ItemKind . QueueItems );
         canvasDialog . ShowDialog ( );
         // Changes nothing unless the dialog was accepted. On acceptance the result canvas
         // replaces QueueItems, OverlayCanvas takes the chosen width and height, and RedrawCanvas
         // draws the result.
         if ( canvasDialog . Accepted )
            {
            ItemKind . QueueItems = canvasDialog . ResultCanvas;
            OverlayCanvas . Width = canvasDialog . CanvasSize . Width;
            OverlayCanvas . Height = canvasDialog . CanvasSize . Height;
            RedrawCanvas ( );
            }
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . ShowLabelStart ) + Strings2 . TextCatalog . GetText(6448) + PropertyPaths . LookupKeyField ( AttributeNames . AboutLabelEnd ))
         {
         AppSettings . AboutDialog about = new AppSettings . AboutDialog ( );
         about . ShowDialog ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . ShowLabelStart ) + Strings2 . TextCatalog . GetText(6454) + PropertyPaths . LookupKeyField ( AttributeNames . FilterLabelEnd ))
         {
         FilterDialogs . ChildFilter filter = new FilterDialogs . ChildFilter ( );
         filter . ShowDialog ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . ShowLabelStart ) + Strings2 . TextCatalog . GetText(6460) + PropertyPaths . LookupKeyField ( AttributeNames . HistoryLabelEnd ))
         {
         HistoryDialogs . HistoryDialog history = new HistoryDialogs . HistoryDialog ( handDR2n2Q );
         history . ShowDialog ( );
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuHelp ))
         {
         try
            {
            // Process.Start with a single string asks the shell to open it. A failure here is
            // written to the console with the exception message.
            Process . Start ( Strings2 . TextCatalog . GetText(6466) );
            }
         catch ( Exception ex )
            {
            Console . WriteLine ( Strings2 . TextCatalog . GetText(6512) + ex . Message );
            }
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuWebsite ) )
         {
         try
            {
            // Any exception from Process.Start here, and in the Contact branch below, is caught
            // and discarded, so the click has no visible effect.
            Process . Start ( Strings2 . TextCatalog . GetText(6526));
            }
         catch 
            {
            }
         }
      else if ( header == PropertyPaths . LookupKeyField ( AttributeNames . MenuContact ) )
         {
         try
            {
            Process . Start ( Strings2 . TextCatalog . GetText(6616));
            }
         catch 
            {
            }
         }
      else
         {
         // Reached by every header the chain does not recognise. It returns to the layout that
         // shows XTHJGhumPO and tmid37BIBQ.
         ScrollViewport . Visibility = Visibility . Collapsed;
         rightGutter . Visibility = Visibility . Collapsed;
         XTHJGhumPO . Visibility = Visibility . Visible;
         tmid37BIBQ . Visibility = Visibility . Visible;
         UpdatePanels ( );
         }
      }

    /// <summary>
    /// Expects sender to be the Process that raised Exited, and throws on the cast otherwise.
    /// </summary>
    private void OnProcessExited ( object sender, EventArgs e )
       {
       Process process = (Process)sender;

       // Process.ExitTime is only available once the process has exited, which holds when this
       // runs as an Exited handler.
       MessageBox . Show (Strings2 . TextCatalog . GetText(6756)+ process . ExitTime . ToString ( ) );
       }
    private void OnWindowLoaded ( object sender, RoutedEventArgs e )
       {
       // Updates sent by External.Dispatcher before the window has loaded never reach
       // OnItemUpdated.
       External . Dispatcher . ItemUpdated += new External . Dispatcher . ItemEventHandler ( OnItemUpdated );
       }
    private void OnItemUpdated ( ItemEventArgs args )
       {
       }
    private void OnApplyEffectClick ( object sender, RoutedEventArgs e )
       {
       // Effects are ignored in Preview mode or when no item is pending.
       if ( ActiveTool == ItemKind . DisplayMode . Preview || pendingItem == null )
          return;
       // Uses exact GetType checks, so types derived from BitmapItem or PhotoAlbum are rejected.
       if ( pendingItem . GetType ( ) != typeof(BitmapItem) && pendingItem . GetType ( ) != typeof(PhotoAlbum) )
          return;
       MenuItem item = (MenuItem)sender;
       ColumnFormula entry = null;
       String header = (String)item . Header, effectName=header;
       // effectName starts as the header text. When ItemKind.Footer is not the default language, a
       // header equal to the looked-up label of EffectNameN becomes AttributeNames.EffectNameN.
       // Each test is a separate if, so the last match wins, and an unmatched header keeps its own
       // text.
       if ( ItemKind . Footer != AttributeNames . DefaultLanguage )
          {
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName1 ))
             effectName = AttributeNames . EffectName1;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName2 ))
             effectName = AttributeNames . EffectName2;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName3 ))
             effectName = AttributeNames . EffectName3;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName4 ))
             effectName = AttributeNames . EffectName4;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName5 ))
             effectName = AttributeNames . EffectName5;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName6 ))
             effectName = AttributeNames . EffectName6;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName7 ))
             effectName = AttributeNames . EffectName7;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName8 ))
             effectName = AttributeNames . EffectName8;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName9 ))
             effectName = AttributeNames . EffectName9;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName10 ))
             effectName = AttributeNames . EffectName10;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName11 ))
             effectName = AttributeNames . EffectName11;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName12 ))
             effectName = AttributeNames . EffectName12;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName13 ))
             effectName = AttributeNames . EffectName13;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName14 ))
            effectName = AttributeNames . EffectName14;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName15 ))
            effectName = AttributeNames . EffectName15;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName16 ))
            effectName = AttributeNames . EffectName16;
          if ( header == PropertyPaths . LookupKeyField ( AttributeNames . EffectName17 ))
            effectName = AttributeNames . EffectName17;
          }
       // ActivePlayer is compared by reference. Any player other than SecondaryTimeline or
       // ThirdTimeline uses MainTimeline.
       if ( ActivePlayer == SecondaryTimeline )
          entry = SecondaryTimeline . FindEntry ( pendingItem );
       else if ( ActivePlayer == ThirdTimeline )
          entry = ThirdTimeline . FindEntry ( pendingItem );
       else
          entry = MainTimeline . FindEntry ( pendingItem );
       // If the pending item has no entry on the chosen timeline, nothing is changed or shown.
       if ( entry != null )
          {

          if ( pendingItem . GetType ( ) == typeof(BitmapItem))
             {
             BitmapItem bitmap = (BitmapItem)pendingItem;
             // Only the one effect that FindEffect returns is removed before the new one is
             // created, so a bitmap's list does not gain another effect entry on each click.
             ElementModels . AnimationBase animation = ElementModels . AnimationBase . FindEffect ( entry . Animations );
             if ( animation != null && entry. Animations. Contains ( animation ) )
                entry . Animations . Remove ( animation );
             animation = ElementModels . AnimationBase . Create ( effectName , bitmap );
             if ( animation!= null )
                {
                // The effect is set on the image element and the animation is also added to the
                // entry's list. SelectedIndex then points at the new animation.
                bitmap . ImageElement . Effect = animation . Effect;
                entry . Animations . Add ( animation );
                entry . SelectedIndex = entry . Animations . IndexOf ( animation );
                }

             }

          if ( pendingItem . GetType ( ) == typeof(PhotoAlbum))
             {
             PhotoAlbum album = (PhotoAlbum)pendingItem;
             ElementModels . AnimationBase animation = ElementModels . AnimationBase . Create ( effectName , album );
             // An album never gets its Effect set. Its animation is added only when ContainsSame
             // finds no matching one in the list, so repeated clicks add nothing.
             if ( ! ElementModels . AnimationBase . ContainsSame ( entry . Animations, animation ) )
                {
                entry . Animations . Add ( animation );
                entry . SelectedIndex = entry . Animations . IndexOf ( animation );
                }
             }
          // Runs after either branch, even when no animation was added, so the entry is passed to
          // Selection.ShowEntry with a null second argument.
          Selection . ShowEntry ( entry, null );
          }
        }
    }
}

/*
 * Fills editor controls on this Canvas from the object held in Formula, reading the attribute that
 * Address describes. UpdateCheckState reads a boolean through the getter of Formula's concrete
 * type, keyed by Address.Binding, and copies it to a CheckBox. WriteFilterValues rebuilds a
 * ScriptBuilder's item list from Address.Choices or from a fixed kind list, then selects the
 * current value. Both methods only read Formula and Address, so these must be set before either is
 * called, and a Formula of a type no branch covers leaves the control as it was.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using App.Visuals;
using AnimatedLayout;
using App.Strings;
using System.Runtime.CompilerServices;
using AsMxwWeLafowvSYr9iT;
using App.Tree;
using MiscUtil.Conversion;
using SettingsLookup;
using PhotoSlideshow;
using MediaViewer;
using LabelItems;
using FrameItems;
using PathEditor;
using Bitmaps;
using ShapeEntries;
using TextEntries;
using SettingsFilters;
using TextFilters;
using FilterDialogs;
using ElementModels;
using ValueRanges;
using ListFormulas;
using Albums;
using Scripting;

namespace BoardLayout {
    partial class ClipControl:Canvas {

        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into its callers. Formula must be
        /// non-null, since every branch starts with Formula.GetType(). The type tests compare exact
        /// types, so a subclass of a listed type matches none of them, except in the animation
        /// branch, which asks AnimationBase.IsAnimation instead. If no branch matches, IsChecked
        /// keeps its previous value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
         private void UpdateCheckState(CheckBox checkBox){
           if(Formula.GetType()==typeof(AnimatedLayout.EffectHostBase)){
           EffectHostBase effectHost=(EffectHostBase)Formula;
            // An effect host without a Parent is skipped, so the checkbox keeps whatever state it
            // had.
            if(effectHost.Parent!=null){
                  bool effectFlag = effectHost.GetKeyFlag(Address.Binding);
                      checkBox.IsChecked=effectFlag;
             }
           }else if(Formula.GetType()==typeof(MediaViewer.BoxItem)){
              BoxItem boxItem=(BoxItem)Formula;
                  // Each type exposes its own getter (GetBool, GetFlag, GetKeyFlag, GetBoolValue),
                  // but all of them take Address.Binding as the key. The result is assigned
                  // straight to IsChecked.
                  bool boxFlag = boxItem.GetBool(Address.Binding);
                      checkBox.IsChecked=boxFlag;
           }else if(Formula.GetType()==typeof(PhotoSlideshow.PhotoSlide)){
             PhotoSlide photoSlide=(PhotoSlide)Formula;
                 bool slideFlag = photoSlide.GetFlag(Address.Binding);
                      checkBox.IsChecked=slideFlag;
           }else if(Formula.GetType()==typeof(LabelItems.LabelItem)){
              LabelItem labelItem=(LabelItem)Formula;
              bool labelFlag = labelItem.GetFlag(Address.Binding);
              checkBox.IsChecked=labelFlag;
           }else if(Formula.GetType()==typeof(FrameItems.FrameItem)){
               FrameItem frameItem=(FrameItem)Formula;
                  bool frameFlag = frameItem.GetFlag(Address.Binding);
                      checkBox.IsChecked=frameFlag;
           }else if(Formula.GetType()==typeof(Albums.PhotoAlbum)){
               PhotoAlbum photoAlbum=(PhotoAlbum)Formula;
                  bool albumFlag = photoAlbum.GetFlag(Address.Binding);
                      checkBox.IsChecked=albumFlag;
           }else if(Formula.GetType()==typeof(PathEditor.PathNode)){
              PathNode pathNode=(PathNode)Formula;
              bool pathFlag = pathNode.GetBoolValue(Address.Binding);
              checkBox.IsChecked=pathFlag;
           }else if(Formula.GetType()==typeof(Bitmaps.BitmapItem)){
               BitmapItem bitmapItem=(BitmapItem)Formula;
              bool bitmapFlag = bitmapItem.GetFlag(Address.Binding);
              checkBox.IsChecked=bitmapFlag;
           }else if(Formula.GetType()==typeof(ShapeEntries.FourthGroupEntry)){
              FourthGroupEntry fourthEntry=(FourthGroupEntry)Formula;
              bool fourthFlag = fourthEntry.GetFlag(Address.Binding);
              checkBox.IsChecked=fourthFlag;
           }else if(Formula.GetType()==typeof(TextEntries.FifthGroupEntry)){
              FifthGroupEntry fifthEntry=(FifthGroupEntry)Formula;
              bool fifthFlag = fifthEntry.GetFlag(Address.Binding);
              checkBox.IsChecked=fifthFlag;
           }else if(Formula.GetType()==typeof(SettingsFilters.RefFilter)){
              RefFilter refFilter=(RefFilter)Formula;
              bool refFlag = refFilter.GetFlag(Address.Binding);
              checkBox.IsChecked=refFlag;
           }else if(Formula.GetType()==typeof(TextFilters.StringFilter)){
               StringFilter stringFilter=(StringFilter)Formula;
              bool stringFlag = stringFilter.GetFlag(Address.Binding);
              checkBox.IsChecked=stringFlag;
           }else if(Formula.GetType()==typeof(FilterDialogs.ChildFilter)){
              ChildFilter childFilter=(ChildFilter)Formula;
              bool childFlag = childFilter.GetFlag(Address.Binding);
              checkBox.IsChecked=childFlag;
           }else if(AnimationBase.IsAnimation(Formula)){
              AnimationBase animation=(AnimationBase)Formula;
              bool animationFlag = animation.GetFlag(Address.Binding);
              checkBox.IsChecked=animationFlag;
           }else if(Formula.GetType()==typeof(ValueRanges.InverseFormula)){
              InverseFormula inverseFormula=(InverseFormula)Formula;
              bool inverseFlag = inverseFormula.GetFlag(Address.Binding);
              checkBox.IsChecked=inverseFlag;
            }
         }

        /// <summary>
        /// NoInlining also applies here. A null builder is ignored. Otherwise the builder's items
        /// are replaced by the values that fit Formula's exact type. Where the current value can be
        /// read, that entry is selected. The method works through AddItem, SelectItem and
        /// SelectIndex only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
         private void WriteFilterValues(ScriptBuilder builder){
           if(builder==null){
              return;
           }
           // An Ellipsis address whose builder already holds two or more items returns here. The
           // existing items and selection stay untouched, so such a list is filled once and is not
           // rebuilt on later calls.
           if(((Address.Name==AttributeNames.Ellipsis)&&(builder.Items.Count>1))){
              return;
           }
            // Clearing first means repeated calls replace the list instead of appending to it.
            builder.Items.Clear();
            if(Formula.GetType()==typeof(BoxItem)){
               BoxItem boxItem=(BoxItem)Formula;
                   // With no Choices, nothing is added and nothing is selected. The builder then
                   // stays empty after the Clear above.
                   if(Address.Choices!=null){foreach(var choice in Address.Choices){
                     builder.AddItem(choice);}
                  string boxText = boxItem.GetString(Address.Binding);
                      if(boxText!=null){
                     builder.SelectItem(boxText);}}
           }else if(Formula.GetType()==typeof(PhotoSlide)){
             PhotoSlide photoSlide=(PhotoSlide)Formula;
               // For an Ellipsis address, or one bound to Selector.SelectedItemProperty, the list
               // is the set of item kinds rather than Address.Choices.
               if(((Address.Name==AttributeNames.Ellipsis)||((Address.Property!=null)&&(Address.Property==System.Windows.Controls.Primitives.Selector.SelectedItemProperty)))){
                  string defaultKind;
                  // Each kind name goes through PropertyPaths.LookupKeyField before it is added.
                  // The same lookup is applied later to the value being selected, so the two
                  // match.
                  defaultKind=(PropertyPaths.LookupKeyField(AttributeNames.DefaultKind));
                     builder.AddItem(defaultKind);
                  string secondKind;
                  secondKind=(PropertyPaths.LookupKeyField(AttributeNames.SecondKind));
                     builder.AddItem(secondKind);
                  string thirdKind;
                  thirdKind=(PropertyPaths.LookupKeyField(AttributeNames.ThirdKind));
                     builder.AddItem(thirdKind);
                  string fourthKind;
                  fourthKind=(PropertyPaths.LookupKeyField(AttributeNames.FourthKind));
                     builder.AddItem(fourthKind);
                  string fifthKind;
                  fifthKind=(PropertyPaths.LookupKeyField(AttributeNames.FifthKind));
                     builder.AddItem(fifthKind);
                  // The recording and playback kinds are added only while ItemKind.IsRecording is
                  // true. The kind list therefore has six entries normally and eight while
                  // recording, and LastKind is always at the end.
                  if(ItemKind.IsRecording){
                  string recordKind;
                  recordKind=(PropertyPaths.LookupKeyField(AttributeNames.RecordKind));
                     builder.AddItem(recordKind);
                  string playbackKind;
                  playbackKind=(PropertyPaths.LookupKeyField(AttributeNames.PlaybackKind));
                     builder.AddItem(playbackKind);
                  }
                  string lastKind;
                  lastKind=(PropertyPaths.LookupKeyField(AttributeNames.LastKind));
                     builder.AddItem(lastKind);
                 string slideText = photoSlide.GetText(Address.Binding);
                     if(slideText!=null){
                        builder.SelectItem(slideText);
                     }
               }
                  // This block is not in an else. For the kind case above, any Choices are
                  // appended after the kinds, and the slide text is selected a second time.
                  if(Address.Choices!=null){foreach(var choice in Address.Choices){
                     builder.AddItem(choice);}
                 string slideValue = photoSlide.GetText(Address.Binding);
                     if(slideValue!=null){
                        builder.SelectItem(slideValue);
                     }}
           }else if(Formula.GetType()==typeof(RefFilter)){
               RefFilter refFilter=(RefFilter)Formula;
                   if(Address.Choices!=null){foreach(var choice in Address.Choices){
                     builder.AddItem(choice);}
                  string refText = refFilter.GetText(Address.Binding);
                      if(refText!=null){
                     builder.SelectItem(refText);}}
           }else if(Formula.GetType()==typeof(InverseFormula)){
              InverseFormula inverseFormula=(InverseFormula)Formula;
                   if(Address.Choices!=null){foreach(var choice in Address.Choices){
                     builder.AddItem(choice);}
                  string inverseText = inverseFormula.GetText(Address.Binding);
                      if(inverseText!=null){
                     builder.SelectItem(inverseText);}}
           }else if(Formula.GetType()==typeof(ArrayFormula)){
               ArrayFormula arrayFormula=(ArrayFormula)Formula;
                   if(Address.Choices!=null){foreach(var choice in Address.Choices){
                     builder.AddItem(choice);}
                  // GetValue returns an object. Only a string result is selected, so a non-string
                  // value leaves the builder with items but no selection.
                  object arrayValue = arrayFormula.GetValue(Address.Binding);
                      if((arrayValue!=null)&&(arrayValue.GetType()==typeof(string))){
                     builder.SelectItem(((string)arrayValue));}}
           }else if(Formula.GetType()==typeof(PathNode)){
               PathNode pathNode=(PathNode)Formula;
                   if(Address.Choices!=null){foreach(var choice in Address.Choices){
                     builder.AddItem(choice);}
                  string pathText = pathNode.GetStringValue(Address.Binding);
                      if(pathText!=null){
                     builder.SelectItem(pathText);}}
           }else if(Formula.GetType()==typeof(EffectHostBase)){
              EffectHostBase effectHost=(EffectHostBase)Formula;
               if(((Address.Name==AttributeNames.Ellipsis)||((Address.Property!=null)&&(Address.Property==System.Windows.Controls.Primitives.Selector.SelectedItemProperty)))){
                 // The full list of effect kind names from EffectHostBase is offered. The selected
                 // entry is derived from the kind of the host's parent.
                 List<string>kindNames= EffectHostBase.GetKindNames();
                 foreach (string kindName in kindNames){
                    builder.AddItem(kindName);}
                 // With no parent there is no kind to look up, so the first kind name is selected
                 // by index.
                 if(effectHost.Parent==null){
                       builder.SelectIndex(0);
                         }else{
                          string parentKind = effectHost.Parent.GetKindName();
                            // BaseKind is shown as the translated DefaultKind. Any other kind name
                            // is translated through LookupKeyField directly.
                            if(parentKind==AttributeNames.BaseKind){
                          parentKind=(PropertyPaths.LookupKeyField(AttributeNames.DefaultKind));
                            }else{
                          parentKind=(PropertyPaths.LookupKeyField(parentKind));
                            }
                        // When the translated name contains the separator string from TextCatalog,
                        // only the text after the separator's first character is selected. For
                        // example, a 10-character name with the separator at index 3 gives
                        // Substring(4, 6), its last six characters. If there is no separator, the
                        // whole name is selected.
                        int separatorIndex = parentKind.IndexOf(TextCatalog.GetString(44540));
                            if(separatorIndex<0){
                       builder.SelectItem(parentKind);
                            }else{
                       builder.SelectItem(parentKind.Substring(separatorIndex+1,parentKind.Length-separatorIndex-1));
                            }
                     }
               }
                  if(Address.Choices!=null){foreach(var choice in Address.Choices){
                     builder.AddItem(choice);}
                 // Without a parent, the choices are listed but no key text is read or selected.
                 if(effectHost.Parent==null){
                       return;
                         }
                 // GetKeyText uses the same Address.Binding key as GetKeyFlag in UpdateCheckState.
                 // A null result leaves the list without a selection.
                 string keyText = effectHost.GetKeyText(Address.Binding);
                     if(keyText!=null){
                        builder.SelectItem(keyText);
                     }}
           }else if(AnimationBase.IsAnimation(Formula)){
              AnimationBase animation=(AnimationBase)Formula;
                   if(Address.Choices!=null){foreach(var choice in Address.Choices){
                     builder.AddItem(choice);}
                  string animationText = animation.GetText(Address.Binding);
                      if(animationText!=null){
                     builder.SelectItem(animationText);}}
           }
        }
    }
}

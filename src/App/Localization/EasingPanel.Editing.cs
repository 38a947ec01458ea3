/*
 * Handles editing in the section editor of an animation: typing a new time for the active section,
 * moving the selected item to the neighbouring section, cutting it out, pasting it back, and
 * selecting an entry in the list. Clicking a label stores its Tag in ListPanel.Tag and, for
 * non-animation labels, the label itself in SourceData.Tag. The move and cut handlers check
 * ListPanel.Tag first and treat an AnimationBase as an object held in a section's f9loQDyby;
 * otherwise they work on the keyframe label in SourceData.Tag. Cut appends to es and paste takes
 * back only its last entry, so cuts are restored newest first. After each change, IPMmNOuHw is
 * called with a section's mOwlwX0JW.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System;

namespace App.Localization
{
    /// <summary>
    /// Clase visual que representa una sección en el editor de animaciones.
    /// </summary>
    internal partial class EasingPanel : Canvas
    {
        // Evento de cambio de tiempo clave
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimeBoxKeyDown(object sender, KeyEventArgs e)
        {
            // The key is marked handled first, so it stays handled even when the method returns
            // early for no active item, bad text or an out-of-range value.
            e.Handled = true;
            if (ActiveItem == null) return;
            TextBox txt = (TextBox)sender;
            int valor = 0; TimeSpan nuevo;

            // Convert.ToInt32 throws for empty or non-numeric text and for values outside the int
            // range; any such failure leaves the time unchanged.
            try { valor = Convert.ToInt32(txt.Text); } catch { return; }

            var old = ActiveItem.sd.tkBQrxSqy;

            // Only the part tied to the sending box is replaced, and the rest is rebuilt from the
            // old time. For example, an old time of 1.02:03:04.005 with ThirdValueBox set to 30
            // gives 1.02:03:30.005. Accepted ranges are 0–23 hours, 0–59 minutes and seconds, and
            // 0–999 milliseconds; anything else returns without a change.
            if (txt == FirstValueBox && valor >= 0 && valor < 24)
                nuevo = TimeSpan.FromDays(old.Days) + TimeSpan.FromHours(valor) + TimeSpan.FromMinutes(old.Minutes) + TimeSpan.FromSeconds(old.Seconds) + TimeSpan.FromMilliseconds(old.Milliseconds);
            else if (txt == SecondValueBox && valor >= 0 && valor < 60)
                nuevo = TimeSpan.FromDays(old.Days) + TimeSpan.FromHours(old.Hours) + TimeSpan.FromMinutes(valor) + TimeSpan.FromSeconds(old.Seconds) + TimeSpan.FromMilliseconds(old.Milliseconds);
            else if (txt == ThirdValueBox && valor >= 0 && valor < 60)
                nuevo = TimeSpan.FromDays(old.Days) + TimeSpan.FromHours(old.Hours) + TimeSpan.FromMinutes(old.Minutes) + TimeSpan.FromSeconds(valor) + TimeSpan.FromMilliseconds(old.Milliseconds);
            else if (txt == FourthValueBox && valor >= 0 && valor < 1000)
                nuevo = TimeSpan.FromDays(old.Days) + TimeSpan.FromHours(old.Hours) + TimeSpan.FromMinutes(old.Minutes) + TimeSpan.FromSeconds(old.Seconds) + TimeSpan.FromMilliseconds(valor);
            else return;

            // The section's new time is set first, and then the parameterless OJW3bEm2I on
            // ElZBHiYly is called.
            ActiveItem.sd.OJW3bEm2I(nuevo);
            ActiveItem.ElZBHiYly.OJW3bEm2I();
        }

        // Mueve el elemento seleccionado a la sección anterior
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveToPreviousClip(object sender, MouseButtonEventArgs e)
        {
            // ActiveItem must be set before this runs, because it is read without a null check.
            var anim = ActiveItem.ElZBHiYly;
            var lista = AnimationTimelines.LayoutHelper.MIaikBmPl(anim.vQBKv4eSI);
            int idx = lista.IndexOf(ActiveItem.sd);
            // idx is -1 when the active section is not in the list and 0 for the first section.
            // Both cases stop here, so a previous section always exists below.
            if (idx <= 0) return;

            // ListPanel.Tag, set by OnValueLabelClick, picks the branch: an animation object takes
            // precedence over a keyframe label in SourceData.Tag.
            if (ElementModels.AnimationBase.IsAnimation(ListPanel.Tag))
            {
                var obj = (ElementModels.AnimationBase)ListPanel.Tag;
                // The object must belong to the active section, and the target section may not
                // already hold an object of exactly the same runtime type. Both checks run before
                // anything is removed, so a refused move changes nothing.
                if (!ActiveItem.sd.mOwlwX0JW.f9loQDyby.Contains(obj)) return;

                var anterior = lista[idx - 1];
                foreach (var x in anterior.mOwlwX0JW.f9loQDyby)
                    if (obj.GetType() == x.GetType()) return;

                ActiveItem.sd.mOwlwX0JW.f9loQDyby.Remove(obj);
                anterior.mOwlwX0JW.f9loQDyby.Add(obj);
                IPMmNOuHw(anterior.mOwlwX0JW);
            }
            else if (SourceData.Tag != null)
            {
                var lbl = (Label)SourceData.Tag;
                // The keyframe's timeline must be found in kgcAks9Fx and must have a target
                // property. A true result from LRoD6c7cX on the target section's E4yn68UCN also
                // blocks the move.
                var tl = AnimationTimelines.LayoutHelper.FindTimelineForKeyFrame(anim.kgcAks9Fx, lbl.Tag);
                if (tl == null || AnimationTimelines.LayoutHelper.GetTargetDependencyProperty(tl) == null) return;

                var anterior = lista[idx - 1];
                if (AnimationTimelines.LayoutHelper.LRoD6c7cX(tl, anterior.E4yn68UCN)) return;

                // The keyframe leaves the active section only if it is there; otherwise nothing
                // has changed yet and the method ends.
                if (ActiveItem.sd.E4yn68UCN.Contains(lbl.Tag)) ActiveItem.sd.E4yn68UCN.Remove(lbl.Tag);
                else return;

                // KeyTime is reset to the target section's tkBQrxSqy so the keyframe's time
                // matches its new section. PasteFromClipboard relies on that match when it puts
                // keyframes back. Only these two exact keyframe types are retimed.
                if (lbl.Tag.GetType() == typeof(EasingDoubleKeyFrame)) ((EasingDoubleKeyFrame)lbl.Tag).KeyTime = KeyTime.FromTimeSpan(anterior.tkBQrxSqy);
                if (lbl.Tag.GetType() == typeof(EasingColorKeyFrame)) ((EasingColorKeyFrame)lbl.Tag).KeyTime = KeyTime.FromTimeSpan(anterior.tkBQrxSqy);
                anterior.E4yn68UCN.Add(lbl.Tag);
                IPMmNOuHw(anterior.mOwlwX0JW);
                // RaiseValueChanged receives the target section's time after the keyframe has been
                // added.
                RaiseValueChanged(anterior.tkBQrxSqy);
            }
        }

        // Mueve el elemento seleccionado a la sección siguiente
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveToNextClip(object sender, MouseButtonEventArgs e)
        {
            var anim = ActiveItem.ElZBHiYly;
            var lista = AnimationTimelines.LayoutHelper.MIaikBmPl(anim.vQBKv4eSI);
            int idx = lista.IndexOf(ActiveItem.sd);
            // The method stops only when the active section is the last one, so idx + 1 is a valid
            // index for any idx from -1 upward.
            if (idx >= lista.Count - 1) return;

            if (ElementModels.AnimationBase.IsAnimation(ListPanel.Tag))
            {
                var obj = (ElementModels.AnimationBase)ListPanel.Tag;
                // Same checks as the previous-move: the object must belong to the active section,
                // and the next section must not already hold an object of the same exact type.
                if (!ActiveItem.sd.mOwlwX0JW.f9loQDyby.Contains(obj)) return;

                var siguiente = lista[idx + 1];
                foreach (var x in siguiente.mOwlwX0JW.f9loQDyby)
                    if (obj.GetType() == x.GetType()) return;

                ActiveItem.sd.mOwlwX0JW.f9loQDyby.Remove(obj);
                siguiente.mOwlwX0JW.f9loQDyby.Add(obj);
                IPMmNOuHw(siguiente.mOwlwX0JW);
            }
            else if (SourceData.Tag != null)
            {
                var lbl = (Label)SourceData.Tag;
                var tl = AnimationTimelines.LayoutHelper.FindTimelineForKeyFrame(anim.kgcAks9Fx, lbl.Tag);
                if (tl == null || AnimationTimelines.LayoutHelper.GetTargetDependencyProperty(tl) == null) return;

                var siguiente = lista[idx + 1];
                // The timeline and LRoD6c7cX checks match the previous-move, here applied against
                // the next section's E4yn68UCN.
                if (AnimationTimelines.LayoutHelper.LRoD6c7cX(tl, siguiente.E4yn68UCN)) return;

                if (ActiveItem.sd.E4yn68UCN.Contains(lbl.Tag)) ActiveItem.sd.E4yn68UCN.Remove(lbl.Tag);
                else return;

                // Same retiming as the previous-move, using the next section's tkBQrxSqy.
                if (lbl.Tag.GetType() == typeof(EasingDoubleKeyFrame)) ((EasingDoubleKeyFrame)lbl.Tag).KeyTime = KeyTime.FromTimeSpan(siguiente.tkBQrxSqy);
                if (lbl.Tag.GetType() == typeof(EasingColorKeyFrame)) ((EasingColorKeyFrame)lbl.Tag).KeyTime = KeyTime.FromTimeSpan(siguiente.tkBQrxSqy);
                siguiente.E4yn68UCN.Add(lbl.Tag);
                IPMmNOuHw(siguiente.mOwlwX0JW);
                RaiseValueChanged(siguiente.tkBQrxSqy);
            }
        }

        // Corta el elemento seleccionado de su sección y lo guarda para restaurarlo
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CutSelection(object sender, MouseButtonEventArgs e)
        {
            // Clears the value editors that ShowValueEditors placed in l1H3EBankL.
            l1H3EBankL.Children.Clear();
            var anim = ActiveItem.ElZBHiYly;

            if (ElementModels.AnimationBase.IsAnimation(ListPanel.Tag))
            {
                var obj = (ElementModels.AnimationBase)ListPanel.Tag;
                foreach (var sec in anim.vQBKv4eSI)
                {
                    // Only the first section holding the object gives it up. The entry keeps that
                    // section's tkBQrxSqy so that paste can find the section again by time.
                    if (sec.mOwlwX0JW.f9loQDyby.Contains(obj))
                    {
                        sec.mOwlwX0JW.f9loQDyby.Remove(obj);
                        var nuevo = new ClipboardEntries.ClipboardEntry { bgw = obj, nfb3eMESg = sec.tkBQrxSqy };
                        anim.es.Add(nuevo);
                        IPMmNOuHw(ActiveItem.sd.mOwlwX0JW);
                        break;
                    }
                }
            }
            else if (SourceData.Tag != null)
            {
                var lbl = (Label)SourceData.Tag;
                var tl = AnimationTimelines.LayoutHelper.FindTimelineForKeyFrame(anim.kgcAks9Fx, lbl.Tag);
                if (tl != null)
                {
                    // In each section, the first keyframe for which KJ1OYHGwC(tl, …) is true is
                    // removed, at most one per section. The whole timeline then leaves kgcAks9Fx
                    // and is itself appended to es.
                    foreach (var sec in anim.vQBKv4eSI)
                    {
                        for (int i = 0; i < sec.E4yn68UCN.Count; i++)
                        {
                            if (AnimationTimelines.LayoutHelper.KJ1OYHGwC(tl, sec.E4yn68UCN[i]))
                            {
                                sec.E4yn68UCN.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    anim.kgcAks9Fx.Remove(tl);
                    anim.es.Add(tl);
                    IPMmNOuHw(ActiveItem.sd.mOwlwX0JW);
                }
            }
        }

        // Restaura el último elemento cortado
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PasteFromClipboard(object sender, MouseButtonEventArgs e)
        {
            l1H3EBankL.Children.Clear();
            var anim = ActiveItem.ElZBHiYly;

            // Only the last entry of es is restored, so repeated pastes undo cuts newest first; an
            // empty es does nothing.
            if (anim.es.Count >= 1)
            {
                // Entries are told apart by exact type: a ClipboardEntry holds an animation
                // object, and anything else is cast to Timeline.
                if (anim.es[anim.es.Count - 1].GetType() == typeof(ClipboardEntries.ClipboardEntry))
                {
                    var objAnim = (ClipboardEntries.ClipboardEntry)anim.es[anim.es.Count - 1];
                    foreach (var sec in anim.vQBKv4eSI)
                    {
                        // The object goes back to the section whose tkBQrxSqy equals the stored
                        // time. If no section has that time now, the entry stays in es and nothing
                        // changes.
                        if (sec.tkBQrxSqy == objAnim.nfb3eMESg)
                        {
                            sec.mOwlwX0JW.f9loQDyby.Add(objAnim.bgw);
                            anim.es.Remove(objAnim);
                            IPMmNOuHw(ActiveItem.sd.mOwlwX0JW);
                            break;
                        }
                    }
                }
                else
                {
                    // Only DoubleAnimationUsingKeyFrames and ColorAnimationUsingKeyFrames are
                    // restored; a timeline of any other type stays in es.
                    var tl = (Timeline)anim.es[anim.es.Count - 1];
                    if (tl.GetType() == typeof(DoubleAnimationUsingKeyFrames))
                    {
                        var da = (DoubleAnimationUsingKeyFrames)tl;
                        // For each section, the first keyframe it does not yet hold whose KeyTime
                        // equals the section's time is added. The break leaves only the inner
                        // loop, so each section gains at most one keyframe. The foreach casts
                        // every keyframe to EasingDoubleKeyFrame, so other keyframe kinds throw.
                        foreach (var sec in anim.vQBKv4eSI)
                            foreach (EasingDoubleKeyFrame k in da.KeyFrames)
                                if (!sec.E4yn68UCN.Contains(k) && sec.tkBQrxSqy == k.KeyTime.TimeSpan)
                                { sec.E4yn68UCN.Add(k); break; }

                        // The timeline returns to kgcAks9Fx even if some of its keyframes matched
                        // no section time.
                        anim.es.Remove(da);
                        anim.kgcAks9Fx.Add(da);
                        IPMmNOuHw(ActiveItem.sd.mOwlwX0JW);
                    }
                    if (tl.GetType() == typeof(ColorAnimationUsingKeyFrames))
                    {
                        var ca = (ColorAnimationUsingKeyFrames)tl;
                        // Same matching as for double keyframes, with every keyframe cast to
                        // EasingColorKeyFrame.
                        foreach (var sec in anim.vQBKv4eSI)
                            foreach (EasingColorKeyFrame k in ca.KeyFrames)
                                if (!sec.E4yn68UCN.Contains(k) && sec.tkBQrxSqy == k.KeyTime.TimeSpan)
                                { sec.E4yn68UCN.Add(k); break; }

                        anim.es.Remove(ca);
                        anim.kgcAks9Fx.Add(ca);
                        IPMmNOuHw(ActiveItem.sd.mOwlwX0JW);
                    }
                }
            }
        }
        // Evento al hacer clic sobre una etiqueta (Label) en la lista de animaciones
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnValueLabelClick(object sender, MouseButtonEventArgs e)
        {
            // IsDirty stays true while the selection and editors are rebuilt, and it is cleared at
            // the end of either branch.
            IsDirty = true;
            ActiveAnimation = null;

            Label clicked = (Label)sender;
            StatusLabel = clicked;

            // Stores the label's Tag in ListPanel.Tag, which the move and cut handlers check
            // first.
            Jdr3QSyDTagPlaceholder(clicked);

            // Every child of ListPanel must be a Label, because the foreach casts each one. All
            // children are reset to PressedColor before the clicked label gets BorderColor.
            foreach (Label other in ListPanel.Children)
                other.Background = new SolidColorBrush(App.Tree.ItemKind.PressedColor);

            clicked.Background = new SolidColorBrush(App.Tree.ItemKind.BorderColor);

            // An animation object goes to vQx6FVAMh. In that case SourceData.Tag and the loop box
            // keep their earlier state.
            if (clicked.Tag != null && ElementModels.AnimationBase.IsAnimation(clicked.Tag))
            {
                vQx6FVAMh((ElementModels.AnimationBase)clicked.Tag);
                IsDirty = false;
            }
            else
            {
                xRd2N70EV(clicked);

                CheckBox chk = LoopToggle;
                chk.Tag = clicked;
                // The loop box starts unchecked. It is checked only when afd83Zhgi returns an
                // object that is the same reference as an item in Animations.
                chk.IsChecked = false;

                ActiveAnimation = afd83Zhgi(clicked);

                if (ActiveAnimation != null)
                {
                    for (int i = 0; i < Animations.Count; i++)
                    {
                        if (Animations[i] == ActiveAnimation)
                        {
                            chk.IsChecked = true;
                            break;
                        }
                    }
                }

                rcxwBE3lp();
                // SourceData.Tag is set only for non-animation labels. The keyframe branches of
                // the move and cut handlers cast it back to Label.
                SourceData.Tag = clicked;
                tbRxe0MYN(clicked.Tag);
                ShowValueEditors(clicked);
                IsDirty = false;
            }
        }

        private void Jdr3QSyDTagPlaceholder(Label clicked)
        {
            ListPanel.Tag = clicked.Tag;
        }

        // Muestra el editor de valor adecuado para la etiqueta seleccionada
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowValueEditors(Label lbl)
        {
            // A null label or Tag shows nothing and leaves the editor area uncleared.
            if (lbl == null || lbl.Tag == null) return;

            // Each editor is half of the canvas width minus 6, and 20 high; a 206-wide canvas
            // gives 100 by 20.
            double totalW = CanvasSize.Width - 6;
            double halfW = totalW / 2;
            Size editorSize = new Size(halfW, 20);
            // Content must be a string or null, because of the cast.
            var content = (string)lbl.Content;

            l1H3EBankL.Children.Clear();

            // The range and step set on SelectedItem.Address depend on the label's text compared
            // with the attribute names. For example, the text for G5t383s6H1 gives -36000 to 36000
            // in steps of 1, and text matching none of them gets -10 to 10 in steps of 0.05.
            if (lbl.Tag.GetType() == typeof(EasingDoubleKeyFrame))
            {
                if (content == App.Strings.AttributeNames.gXN1oKaLVf || content == App.Strings.AttributeNames.KhS1OjROPG)
                    SelectedItem.Address.SetBounds(-10000, 10000, 1, false);
                else if (content == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.G5t383s6H1))
                    SelectedItem.Address.SetBounds(-36000, 36000, 1, false);
                else if (content == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.qUv3PET0g0) ||
                         content == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.sdn3HAARS8))
                    SelectedItem.Address.SetBounds(-5000, 5000, 1, false);
                else if (content == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.dw1329ZgxI) ||
                         content == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.zd))
                    SelectedItem.Address.SetBounds(0, 1, 0.05, false);
                else if (content == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.yt))
                    SelectedItem.Address.SetBounds(0, 1, 0.05, false);
                else
                    SelectedItem.Address.SetBounds(-10, 10, 0.05, false);

                // The chosen editor is attached to this panel and laid out alone in l1H3EBankL. A
                // Tag of any other type leaves the area empty after the clear.
                SelectedItem.Attach(this);
                var lista = new List<BoardLayout.ClipControl> { SelectedItem };
                BoardLayout.ClipControl.ArrangeCellRowsFlat(l1H3EBankL, lista, editorSize);
            }
            if (lbl.Tag.GetType() == typeof(EasingColorKeyFrame))
            {
                HoveredItem.Attach(this);
                var lista = new List<BoardLayout.ClipControl> { HoveredItem };
                BoardLayout.ClipControl.ArrangeCellRowsFlat(l1H3EBankL, lista, editorSize);
            }
        }
    }
}

/*
 * Holds the control operations of a slide: halting all of its playback, relaying play, pause and
 * stop requests to an attached child process, merging another slide's items into this one, and
 * flattening the items into a single image. StopAll and SendCommand both work on ChildProcess.
 * StopAll kills that process and clears it, after which SendCommand does nothing. ApplyItemsFrom
 * and RenderToImage both walk the Animations list of untyped objects. They choose a branch by
 * exact runtime type, so an object whose type only derives from a listed type matches none of the
 * branches. The merged items are later drawn by RenderToImage in list order.
 */
using System.Runtime.CompilerServices;
using ShapeEntries;
using TextEntries;
using ReportExport;

namespace PhotoSlideshow {
internal partial class PhotoSlide {

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StopAll() {
        // Clears the updating flag before anything is stopped, so code that checks IsUpdating sees
        // the slide as inactive while the teardown below runs.
        IsUpdating = false;
        StopMedia();
        if ((object)pageBorder != null) {
            pageBorder.Stop();
        }
        if ((object)commandQueue != null) {
            commandQueue.Stop();
        }
        // The timer is stopped only while enabled; a disabled timer is left alone.
        if ((object)RefreshTimer != null && RefreshTimer.IsEnabled) {
            RefreshTimer.Stop();
        }
        // Both storyboards are stopped against OwnerWindow, the element passed when stopping them;
        // a storyboard that is null is skipped.
        if ((object)IntroStoryboard != null) {
            IntroStoryboard.Stop((System.Windows.FrameworkElement)OwnerWindow);
        }
        if ((object)OutroStoryboard != null) {
            OutroStoryboard.Stop((System.Windows.FrameworkElement)OwnerWindow);
        }
        if (PrimaryLayer != null) {
            PrimaryLayer.Stop();
        }
        if (SecondaryLayer != null) {
            SecondaryLayer.Stop();
        }
        if (TertiaryLayer != null) {
            TertiaryLayer.Stop();
        }
        if (Animator != null) {
            Animator.Stop();
        }
        if (Status != null) {
            Status.Clear();
        }

        // Each item is stopped at most once: an item already flagged IsStopped is skipped. Photo,
        // overlay and element items are also skipped when their visual (ImageControl, PathShape or
        // Visual) is null. A group has no visual check. Objects of any other exact type are passed
        // over without action.
        using (System.Collections.Generic.List<object>.Enumerator items = Animations.GetEnumerator()) {
            while (items.MoveNext()) {
                object item = items.Current;
                if (item.GetType() == typeof(Disposables.ItemGroup)) {
                    Disposables.ItemGroup group = (Disposables.ItemGroup)item;
                    if (group.IsStopped) {
                        continue;
                    }
                    group.Stop();
                }
                if (item.GetType() == typeof(Handles.PhotoItem)) {
                    Handles.PhotoItem photo = (Handles.PhotoItem)item;
                    if (photo.IsStopped || (object)photo.ImageControl == null) {
                        continue;
                    }
                    photo.Stop();
                }
                if (item.GetType() == typeof(Overlays.OverlayItem)) {
                    Overlays.OverlayItem overlay = (Overlays.OverlayItem)item;
                    if (overlay.IsStopped || (object)overlay.PathShape == null) {
                        continue;
                    }
                    overlay.Stop();
                }
                if (item.GetType() == typeof(Markers.ElementItem)) {
                    Markers.ElementItem element = (Markers.ElementItem)item;
                    if (element.IsStopped || (object)element.Visual == null) {
                        continue;
                    }
                    element.Stop();
                }
            }
        }

        // The process is killed only while it is still running. It is then taken out of the shared
        // RunningProcesses collection and the field is cleared, so a second StopAll call skips
        // this block.
        if (ChildProcess != null) {
            if (!ChildProcess.HasExited) {
                ChildProcess.Kill();
            }

            // The Contains test means a process that was never registered, or was already removed,
            // leaves the collection unchanged.
            if (App.Tree.ItemKind.RunningProcesses.Contains(ChildProcess)) {
                App.Tree.ItemKind.RunningProcesses.Remove(ChildProcess);
            }
            ChildProcess = null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendCommand(string command) {
        // With no child process attached every command is ignored, including after StopAll has
        // cleared the field.
        if (ChildProcess != null) {
            string value = command;

            // When InputGate is enabled, commands are forwarded as text lines. When it is
            // disabled, the only action available is to end the process, handled in the else
            // branch further down.
            if (InputGate.IsEnabled) {
                // With redirected standard input, each recognised command becomes one line on the
                // child's stdin. An alias is written out under its canonical name: for example,
                // PauseAlias produces CommandPrefix, a catalog string and then PauseCommand.
                // Bounds requests are not sent on this path, and unrecognised values write
                // nothing.
                if (ChildProcess.StartInfo.RedirectStandardInput) {
                    if (value == App.Strings.AttributeNames.PlayCommand || value == App.Strings.AttributeNames.PlayAlias) {
                        ChildProcess.StandardInput.WriteLine(App.Strings.AttributeNames.CommandPrefix + Strings2.TextCatalog.Get(43342) + App.Strings.AttributeNames.PlayCommand);
                    }

                    if (value == App.Strings.AttributeNames.PauseAlias || value == App.Strings.AttributeNames.PauseCommand) {
                        ChildProcess.StandardInput.WriteLine(App.Strings.AttributeNames.CommandPrefix + Strings2.TextCatalog.Get(43348) + App.Strings.AttributeNames.PauseCommand);
                    }

                    if (value == App.Strings.AttributeNames.CloseCommand || value == App.Strings.AttributeNames.StopCommand) {
                        ChildProcess.StandardInput.WriteLine(App.Strings.AttributeNames.CommandPrefix + Strings2.TextCatalog.Get(43354) + App.Strings.AttributeNames.StopCommand);
                    }
                } else {
                    // Without redirected input, lines go to OutputSink instead, and if that sink
                    // is null nothing is written. This path also answers BoundsCommand by writing
                    // the current Bounds text.
                    if (OutputSink != null) {
                        if (value == App.Strings.AttributeNames.BoundsCommand) {
                            OutputSink.WriteLine(App.Strings.AttributeNames.BoundsCommand + Strings2.TextCatalog.Get(43360) + Bounds.ToString());
                        }

                        if (value == App.Strings.AttributeNames.PlayCommand || value == App.Strings.AttributeNames.PlayAlias) {
                            OutputSink.WriteLine(App.Strings.AttributeNames.CommandPrefix + Strings2.TextCatalog.Get(43366) + App.Strings.AttributeNames.PlayCommand);
                        }

                        if (value == App.Strings.AttributeNames.PauseAlias || value == App.Strings.AttributeNames.PauseCommand) {
                            OutputSink.WriteLine(App.Strings.AttributeNames.CommandPrefix + Strings2.TextCatalog.Get(43372) + App.Strings.AttributeNames.PauseCommand);
                        }

                        // Close and Stop both write the stop line. Close then writes ExitCommand
                        // as a second line, so the sink receives two lines for Close and one for
                        // Stop.
                        if (value == App.Strings.AttributeNames.CloseCommand || value == App.Strings.AttributeNames.StopCommand) {
                            OutputSink.WriteLine(App.Strings.AttributeNames.CommandPrefix + Strings2.TextCatalog.Get(43378) + App.Strings.AttributeNames.StopCommand);

                            if (value == App.Strings.AttributeNames.CloseCommand) {
                                OutputSink.WriteLine(App.Strings.AttributeNames.ExitCommand);
                            }
                        }
                    }
                }
            } else {
                // With the gate off, Close, Stop and PauseCommand each kill a still-running
                // process, while PauseAlias and both play values leave it running. The field stays
                // set, unlike in StopAll.
                if (value == App.Strings.AttributeNames.CloseCommand || value == App.Strings.AttributeNames.StopCommand || value == App.Strings.AttributeNames.PauseCommand) {
                    if (!ChildProcess.HasExited) {
                        ChildProcess.Kill();
                    }
                }
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyItemsFrom(PhotoSlide source) {
        // A slide whose Mode is None takes no items; the call only writes a log entry naming this
        // slide's descriptor and leaves Animations and the layers unchanged.
        if (Mode == PhotoSlide.DisplayMode.None) {
            App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43384) + Descriptor.Name);
        } else {

            // Each source item carries its own Options.Action, and the matching target is looked
            // up by kind and TargetId in this slide's Animations, not in the source's. Items are
            // appended to this Animations while source.Animations is being enumerated, so source
            // must be a different slide: if both lists are the same object, the first append
            // invalidates the enumerator.
            using (System.Collections.Generic.List<object>.Enumerator items = source.Animations.GetEnumerator()) {
                while (items.MoveNext()) {
                    object item = items.Current;
                    if (item.GetType() == typeof(Disposables.ItemGroup)) {
                        Disposables.ItemGroup group = (Disposables.ItemGroup)item;
                        // Remove only flags the matching target with IsRemoved; the target stays
                        // in the list. When no group of that exact type is found, nothing changes
                        // and nothing is logged.
                        if (group.Options.Action == ExportOptions.Active2.Remove) {
                            object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Group, group.Options.TargetId);

                            if (target != null && target.GetType() == typeof(Disposables.ItemGroup)) {
                                ((Disposables.ItemGroup)target).IsRemoved = true;
                                App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43454) + group.Options.Name);
                            }
                        } else {
                            // Replace adds the source group only when a target was found and
                            // flagged. For example, a TargetId with no match leaves both lists
                            // unchanged and writes no log line.
                            if (group.Options.Action == ExportOptions.Active2.Replace) {
                                object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Group, group.Options.TargetId);

                                if (target != null && target.GetType() == typeof(Disposables.ItemGroup)) {
                                    ((Disposables.ItemGroup)target).IsRemoved = true;
                                    group.Prepare();
                                    Animations.Add((object)group);
                                    App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43494) + group.Options.Name);
                                }
                            } else {
                                // Add needs no target. The source's own group instance is prepared
                                // and appended, so afterwards the same object is held by both
                                // slides.
                                if (group.Options.Action == ExportOptions.Active2.Add) {
                                    group.Prepare();
                                    Animations.Add((object)group);
                                    App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43536) + group.Options.Name);
                                } else {
                                    object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Group, group.Options.TargetId);

                                    if (target != null && target.GetType() == typeof(Disposables.ItemGroup)) {
                                        Disposables.ItemGroup targetGroup = (Disposables.ItemGroup)target;
                                        using (System.Collections.Generic.List<object>.Enumerator children = targetGroup.Children.GetEnumerator()) {
                                            while (children.MoveNext()) {
                                                object child = children.Current;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Photo items follow the same Remove, Replace and Add rules as groups, with
                    // lookups limited to the Photo kind. Any other action value is ignored for
                    // photos.
                    if (item.GetType() == typeof(Handles.PhotoItem)) {
                        Handles.PhotoItem photo = (Handles.PhotoItem)item;
                        if (photo.Options.Action == ExportOptions.Active2.Remove) {
                            object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Photo, photo.Options.TargetId);

                            if (target != null && target.GetType() == typeof(Handles.PhotoItem)) {
                                ((Handles.PhotoItem)target).IsRemoved = true;
                                App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43576) + photo.Options.Name);
                            }
                        } else {
                            if (photo.Options.Action == ExportOptions.Active2.Replace) {
                                object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Photo, photo.Options.TargetId);

                                if (target != null && target.GetType() == typeof(Handles.PhotoItem)) {
                                    ((Handles.PhotoItem)target).IsRemoved = true;
                                    photo.Prepare();
                                    Animations.Add((object)photo);
                                    App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43620) + photo.Options.Name);
                                }
                            } else {
                                if (photo.Options.Action == ExportOptions.Active2.Add) {
                                    photo.Prepare();
                                    Animations.Add((object)photo);
                                    App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43666) + photo.Options.Name);
                                }
                            }
                        };
                    };
                    // Overlay items follow the same three rules, with lookups limited to the
                    // Overlay kind.
                    if (item.GetType() == typeof(Overlays.OverlayItem)) {
                        Overlays.OverlayItem overlay = (Overlays.OverlayItem)item;
                        if (overlay.Options.Action == ExportOptions.Active2.Remove) {
                            object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Overlay, overlay.Options.TargetId);

                            if (target != null && target.GetType() == typeof(Overlays.OverlayItem)) {
                                ((Overlays.OverlayItem)target).IsRemoved = true;
                                App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43710) + overlay.Options.Name);
                            }
                        } else {
                            if (overlay.Options.Action == ExportOptions.Active2.Replace) {
                                object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Overlay, overlay.Options.TargetId);

                                if (target != null && target.GetType() == typeof(Overlays.OverlayItem)) {
                                    ((Overlays.OverlayItem)target).IsRemoved = true;
                                    overlay.Prepare();
                                    Animations.Add((object)overlay);
                                    App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43754) + overlay.Options.Name);
                                }
                            } else {
                                if (overlay.Options.Action == ExportOptions.Active2.Add) {
                                    overlay.Prepare();
                                    Animations.Add((object)overlay);
                                    App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43800) + overlay.Options.Name);
                                }
                            }
                        }
                    }
                    // Element items follow the same three rules, with lookups limited to the
                    // Element kind.
                    if (item.GetType() == typeof(Markers.ElementItem)) {
                        Markers.ElementItem element = (Markers.ElementItem)item;
                        if (element.Options.Action == ExportOptions.Active2.Remove) {
                            object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Element, element.Options.TargetId);

                            if (target != null && target.GetType() == typeof(Markers.ElementItem)) {
                                ((Markers.ElementItem)target).IsRemoved = true;
                                App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43844) + element.Options.Name);
                            }
                        } else {
                            if (element.Options.Action == ExportOptions.Active2.Replace) {
                                object target = App.Tree.ItemKind.Logger.FindItem(Animations, App.Tree.ItemKind.BlockKind.Element, element.Options.TargetId);

                                if (target != null && target.GetType() == typeof(Markers.ElementItem)) {
                                    ((Markers.ElementItem)target).IsRemoved = true;
                                    element.Prepare();
                                    Animations.Add((object)element);
                                    App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43886) + element.Options.Name);
                                }
                            } else {
                                if (element.Options.Action == ExportOptions.Active2.Add) {
                                    element.Prepare();
                                    Animations.Add((object)element);
                                    App.Tree.ItemKind.Logger.Write(Strings2.TextCatalog.Get(43930) + element.Options.Name);
                                }
                            }
                        }
                    }
                }
                // After the merge, only one layer is restarted: the primary if it exists,
                // otherwise the secondary. If neither exists, the tertiary is reset rather than
                // started. This step runs even when the source contributed no items.
                if (PrimaryLayer != null) {
                    PrimaryLayer.Start();
                } else {
                    if (SecondaryLayer != null) {
                        SecondaryLayer.Start();
                    } else {
                        if (TertiaryLayer != null) {
                            TertiaryLayer.Reset();
                        }
                    }
                }
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public System.Windows.Controls.Image RenderToImage() {
        // All items are recorded into one DrawingVisual in list order, so an item later in
        // Animations is painted over the ones before it. For example, a photo followed by an
        // overlay shows the overlay on top.
        System.Windows.Media.DrawingVisual visual = new System.Windows.Media.DrawingVisual();
        System.Windows.Media.DrawingContext context = visual.RenderOpen();
        foreach (object item in Animations) {
            if (item.GetType() == typeof(Handles.PhotoItem)) {
                Handles.PhotoItem photo = (Handles.PhotoItem)item;
                // A photo with no ImageControl falls back to its CachedImage. The fallback is
                // stored back on the item, so later code sees the control as set.
                if ((object)photo.ImageControl == null && (object)photo.CachedImage != null) {
                    photo.ImageControl = (System.Windows.Controls.Image)(object)photo.CachedImage;
                }
                if ((object)photo.ImageControl == null) {
                    continue;
                }
                // The image source is scaled into the rectangle returned by GetBounds.
                context.DrawImage(photo.ImageControl.Source, photo.GetBounds());
            }
            if (item.GetType() == typeof(FourthGroupEntry)) {
                FourthGroupEntry entry = (FourthGroupEntry)item;
                // The same fallback applies to overlay entries, which reuse the cached path as
                // their PathShape and keep it.
                if ((object)((Overlays.OverlayItem)entry).PathShape == null && (object)entry.CachedPath != null) {
                    ((Overlays.OverlayItem)entry).PathShape = (System.Windows.Shapes.Path)(object)entry.CachedPath;
                }
                if ((object)((Overlays.OverlayItem)entry).PathShape == null) {
                    continue;
                }
                // The shape's Data is cast directly to PathGeometry before drawing.
                System.Windows.Media.PathGeometry geometry = (System.Windows.Media.PathGeometry)(object)((Overlays.OverlayItem)entry).PathShape.Data;
                System.Windows.Media.TranslateTransform offset = new System.Windows.Media.TranslateTransform(entry.GetOffset().X, entry.GetOffset().Y);
                // The translation moves the geometry by the entry's offset. Pop removes it right
                // after drawing, so the offset does not carry over to later items.
                context.PushTransform((System.Windows.Media.Transform)offset);
                // The fill comes from the shape's Fill, and the outline from a new pen built from
                // Stroke and StrokeThickness.
                context.DrawGeometry(((Overlays.OverlayItem)entry).PathShape.Fill, new System.Windows.Media.Pen(((Overlays.OverlayItem)entry).PathShape.Stroke, ((Overlays.OverlayItem)entry).PathShape.StrokeThickness), (System.Windows.Media.Geometry)geometry);
                context.Pop();
            }
            if (item.GetType() == typeof(FifthGroupEntry)) {
                FifthGroupEntry textEntry = (FifthGroupEntry)item;
                if ((object)textEntry.Visual == null) {
                    continue;
                }
                // Text entries need a Visual. A null result from CreateFormattedText is skipped
                // without drawing, and the text is placed at the entry's position.
                System.Windows.Media.FormattedText text = textEntry.CreateFormattedText();
                if ((object)text != null) {
                    context.DrawText(text, new System.Windows.Point(textEntry.GetPosition().X, textEntry.GetPosition().Y));
                }
            };
        }
        // The context must be closed before the visual's content is final; ContentBounds and the
        // bitmap render below both depend on this.
        context.Close();
        System.Windows.Controls.Image image = new System.Windows.Controls.Image();
        // If nothing was drawn, for example because the list is empty or every item was skipped,
        // ContentBounds is empty. No bitmap is rendered, and the returned Image has no Source.
        if (!visual.ContentBounds.IsEmpty) {
            System.Windows.Media.Imaging.RenderTargetBitmap bitmap = Editors.AlbumEditorPage.RenderVisual(visual);
            image.Source = (System.Windows.Media.ImageSource)bitmap;
        }
        System.Windows.Controls.Image result = image; return result;
    }
}
}

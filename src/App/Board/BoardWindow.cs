/*
 * Builds part of a WPF board window's visual tree in code and stores each new control in a field
 * of the partial class. The outer layout method puts a bordered drop grid into the root grid. It
 * hands a large scene canvas, with a zoom canvas centred on it, to a data source, and creates two
 * clickable slot canvases. It also fills the tool grid with icon buttons, several of which share
 * one cell with only one left visible. A second method adds an empty label, and a third creates a
 * timeline host plus two bound clip controls on the work canvas. All three methods rely on fields
 * such as rootGrid, toolGrid, labelCanvas, sliderCanvas, WorkCanvas and the brushes being set
 * before they run, and they wire events to handlers defined elsewhere in the class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BoardScenes;
using AnimationTimelines;
using App.Strings;
using SettingsLookup;
using ToolTips;
using Items = App.Visuals;

namespace App.Board
{
	internal partial class BoardWindow : System.Windows.Window
	{
		/// <summary>
		/// Creates the drop area, the scene and zoom canvases, the playhead clip, both slot
		/// canvases and the toolbar, then files them into fields; calling it again would create and
		/// add a second set of controls.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BuildLayout2()
		{
			this.outerBorder = new System.Windows.Controls.Border();
			this.outerBorder.Background = this.borderBrush;
			this.dropGrid = new System.Windows.Controls.Grid();
			this.dropGrid.Background = this.backgroundBrush;
			this.dropGrid.AllowDrop = true;
			// WPF raises Drop only on elements whose AllowDrop is true, and hit testing also needs
			// a non-null Background, so both are set on the grid before the handler is attached.
			this.dropGrid.Drop += new System.Windows.DragEventHandler(this.OnGridDrop);
			// dropHost and dropGrid refer to the same Grid instance, so changes made through
			// either field affect the same control.
			Grid dropTarget = this.dropGrid;
			this.dropHost = dropTarget;
			this.outerBorder.Child = this.dropGrid;
			// In the toolbar below, the column index can reach 6 and the row index can reach 1,
			// which shows that PlaceInGrid takes the column before the row; here the border goes
			// to column 2, row 2 of the root grid.
			LayoutHelper.PlaceInGrid(this.rootGrid, this.outerBorder, 2, 2);
			DataSourceInfo source = new DataSourceInfo(DataSourceInfo.SceneMode.Zoom, 20.0, 90.0, 50.0);
			System.Windows.Controls.Canvas sceneCanvas = new System.Windows.Controls.Canvas();
			sceneCanvas.Width = 2048.0;
			sceneCanvas.Height = 1536.0;
			source.SetCanvas(sceneCanvas);
			this.dataSource = source;
			System.Windows.Controls.Canvas zoomCanvas = new System.Windows.Controls.Canvas();
			zoomCanvas.Width = 400.0;
			zoomCanvas.Height = 300.0;
			zoomCanvas.Background = this.backgroundBrush;
			sceneCanvas.Children.Add(zoomCanvas);
			// Centering example: the scene is 2048 by 1536, so the centre is (1024, 768), and the
			// 400 by 300 zoom canvas is placed at left 1024 - 200 = 824 and top 768 - 150 = 618.
			double centerX = sceneCanvas.Width / 2.0;
			double centerY = sceneCanvas.Height / 2.0;
			System.Windows.Controls.Canvas.SetLeft(zoomCanvas, centerX - zoomCanvas.Width / 2.0);
			System.Windows.Controls.Canvas.SetTop(zoomCanvas, centerY - zoomCanvas.Height / 2.0);
			this.ZoomCanvas = zoomCanvas;
			Items.ClipBinding playheadBinding = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Numeric, App.Tree.ItemKind.ClipDirection.Left, new System.Windows.Size(100.0, 20.0));
			playheadBinding.SetRange(1.0, 500.0, 1.0, true);
			BoardLayout.ClipControl playhead = new BoardLayout.ClipControl(playheadBinding);
			// The playhead reports value changes through OnSelectItem, which is the same handler
			// used by both track clips in BuildTracks.
			playhead.ValueChanged += new BoardLayout.ClipControl.ClipChangedHandler(this.OnSelectItem);
			this.playheadClip = playhead;
			this.playheadClip.AttachTo(this);
			this.dataSource.AddOverlay(this.playheadClip, new System.Windows.Point(-10.0, -2.0));
			// The secondary grid is created and stored here but is not added to any parent in this
			// method; its only child is the secondary slot canvas.
			System.Windows.Controls.Grid secondary = new System.Windows.Controls.Grid();
			secondary.Background = this.backgroundBrush;
			secondary.AllowDrop = true;
			this.secondaryGrid = secondary;
			System.Windows.Controls.Canvas sourceCanvas = new System.Windows.Controls.Canvas();
			sourceCanvas.Background = this.hoverBrush;
			// Both slot canvases subscribe the same OnSlotMouseUp delegate, so that handler can
			// tell them apart only through its sender argument.
			sourceCanvas.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnSlotMouseUp);
			this.SourceCell = sourceCanvas;
			Canvas slot = this.SourceCell;
			this.slotHost = slot;
			this.dropGrid.Children.Add(slot);
			System.Windows.Controls.Canvas secondaryCanvas = new System.Windows.Controls.Canvas();
			secondaryCanvas.Background = this.hoverBrush;
			secondaryCanvas.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnSlotMouseUp);
			this.secondarySlot = secondaryCanvas;
			Canvas secondarySlotCanvas = this.secondarySlot;
			this.secondaryGrid.Children.Add(secondarySlotCanvas);
			// The tool grid gets 2 rows and 7 columns; default definitions are star-sized, so a
			// 140 width gives each column 140 / 7 = 20 units, enough for the 16 and 18 unit
			// buttons.
			System.Windows.Controls.Grid tools = this.toolGrid;
			tools.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			tools.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			tools.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			tools.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			tools.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			tools.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			tools.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			tools.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			tools.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			tools.Width = 140.0;
			// Row 0 holds only the First and Previous buttons, which take the window's own
			// brushes; most row 1 buttons instead get new brushes built from the ItemKind icon
			// colours.
			Controls.ArrowButton first = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.First, new System.Windows.Size(16.0, 16.0), new System.Windows.Size(12.0, 12.0), this.borderBrush, this.buttonBrush, this.hoverBrush);
			first.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnFirstClick);
			LayoutHelper.PlaceInGrid(tools, first, 0, 0);
			this.firstButton = first;
			Controls.ArrowButton previous = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Previous, new System.Windows.Size(16.0, 16.0), new System.Windows.Size(12.0, 12.0), this.borderBrush, this.buttonBrush, this.hoverBrush);
			previous.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnPreviousClick);
			LayoutHelper.PlaceInGrid(tools, previous, 1, 0);
			this.prevButton = previous;
			Controls.ArrowButton gridToggle = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Grid, new System.Windows.Size(16.0, 16.0), new System.Windows.Size(12.0, 12.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			gridToggle.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnGridToggleClick);
			LayoutHelper.PlaceInGrid(tools, gridToggle, 0, 1);
			gridToggle.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.ShowGrid);
			Controls.ArrowButton layersToggle = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Layers, new System.Windows.Size(16.0, 16.0), new System.Windows.Size(12.0, 12.0), this.backgroundBrush, this.buttonBrush, this.hoverBrush);
			layersToggle.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnLayersToggleClick);
			LayoutHelper.PlaceInGrid(tools, layersToggle, 1, 1);
			layersToggle.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.ShowLayers);
			// Zoom-in uses the shorter constructor with a single brush and reacts to
			// MouseLeftButtonDown, so it fires on press rather than on release as most other
			// buttons here do.
			Controls.ArrowButton zoomIn = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.ZoomIn, new System.Windows.Size(16.0, 16.0), this.buttonBrush);
			zoomIn.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnZoomInClick);
			LayoutHelper.PlaceInGrid(tools, zoomIn, 2, 1);
			zoomIn.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.ZoomIn);
			this.zoomInButton2 = zoomIn;
			// Fit shares cell (2, 1) with zoom-in, the OnZoomInClick handler and the ZoomIn
			// tooltip, and it is hidden. Hidden elements keep their layout space but are neither
			// drawn nor hit-tested, so only zoom-in responds at first.
			Controls.ArrowButton fit = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Fit, new System.Windows.Size(18.0, 18.0), new System.Windows.Size(12.0, 11.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			this.fitButton = fit;
			fit.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.ZoomIn);
			fit.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnZoomInClick);
			LayoutHelper.PlaceInGrid(tools, fit, 2, 1);
			fit.Visibility = System.Windows.Visibility.Hidden;
			// Last and Next share cell (3, 1), the OnNextClick handler and the Next tooltip; Last
			// starts hidden, so Next is the button shown.
			Controls.ArrowButton last = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Last, new System.Windows.Size(18.0, 18.0), new System.Windows.Size(11.0, 11.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			LayoutHelper.PlaceInGrid(tools, last, 3, 1);
			last.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnNextClick);
			this.lastButton = last;
			this.lastButton.Visibility = System.Windows.Visibility.Hidden;
			last.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Next);
			Controls.ArrowButton next = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Next, new System.Windows.Size(18.0, 18.0), new System.Windows.Size(11.0, 11.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			LayoutHelper.PlaceInGrid(tools, next, 3, 1);
			next.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnNextClick);
			this.nextButton = next;
			next.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Next);
			// Rewind and FastForward share cell (4, 1) and OnSpeedClick; Rewind is hidden only
			// after both are placed, which leaves FastForward visible.
			Controls.ArrowButton rewind = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Rewind, new System.Windows.Size(18.0, 18.0), new System.Windows.Size(11.0, 11.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			LayoutHelper.PlaceInGrid(tools, rewind, 4, 1);
			rewind.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Speed);
			rewind.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnSpeedClick);
			this.rewindButton = rewind;
			Controls.ArrowButton fastForward = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.FastForward, new System.Windows.Size(18.0, 18.0), new System.Windows.Size(12.0, 12.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			LayoutHelper.PlaceInGrid(tools, fastForward, 4, 1);
			fastForward.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnSpeedClick);
			this.fastForwardButton = fastForward;
			fastForward.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Speed);
			this.rewindButton.Visibility = System.Windows.Visibility.Hidden;
			// Step, StepAlt and Replay all sit in cell (5, 1) and call OnStepClick. After Step and
			// Replay are hidden, StepAlt is the only one visible, while isRunning starts out
			// false.
			Controls.ArrowButton step = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Step, new System.Windows.Size(18.0, 18.0), new System.Windows.Size(14.0, 12.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			LayoutHelper.PlaceInGrid(tools, step, 5, 1);
			step.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnStepClick);
			this.stepButton = step;
			step.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Step);
			Controls.ArrowButton altStep = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.StepAlt, new System.Windows.Size(18.0, 18.0), new System.Windows.Size(14.0, 12.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			LayoutHelper.PlaceInGrid(tools, altStep, 5, 1);
			altStep.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnStepClick);
			this.altStepButton = altStep;
			this.isRunning = false;
			altStep.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Step);
			this.stepButton.Visibility = System.Windows.Visibility.Hidden;
			Controls.ArrowButton replay = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Replay, new System.Windows.Size(18.0, 18.0), new System.Windows.Size(14.0, 12.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			LayoutHelper.PlaceInGrid(tools, replay, 5, 1);
			replay.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnStepClick);
			this.replayButton = replay;
			this.isRunning = false;
			replay.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Step);
			this.replayButton.Visibility = System.Windows.Visibility.Hidden;
			// Zoom reset fills the last column, (6, 1), and is kept in firstZoomButton; columns 2
			// to 6 of row 0 remain empty.
			Controls.ArrowButton zoomReset = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.ZoomReset, new System.Windows.Size(16.0, 16.0), new System.Windows.Size(12.0, 12.0), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconHoverColor), new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconPressedColor));
			zoomReset.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnZoomResetClick);
			LayoutHelper.PlaceInGrid(tools, zoomReset, 6, 1);
			zoomReset.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.ZoomReset);
			this.firstZoomButton = zoomReset;
		}

		/// <summary>
		/// Adds a TextBlock with the label brush and no text to labelCanvas. No field keeps it, so
		/// afterwards it is reachable only through labelCanvas.Children, and each call appends
		/// another one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddLabel()
		{
			System.Windows.Controls.TextBlock label = new System.Windows.Controls.TextBlock();
			label.Foreground = this.labelBrush;
			this.labelCanvas.Children.Add(label);
		}

		/// <summary>
		/// Creates the timeline host and two clip controls. trackClips is replaced with a new list
		/// on every call, while the clips themselves stay as children of WorkCanvas. The list ends
		/// up in a fixed order: selector at index 0, duration at index 1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BuildTracks()
		{
			this.trackClips = new System.Collections.Generic.List<BoardLayout.ClipControl>();
			TimelineHost host = new TimelineHost();
			// The handlers are subscribed before SetItems, so any CommandIssued or ItemRemoved
			// event raised while RootItems is loaded already reaches HandleCommand or RemoveItem.
			host.CommandIssued += new TimelineHost.TimelineChangedHandler(this.HandleCommand);
			host.ItemRemoved += new TimelineHost.TimelineChangedHandler(this.RemoveItem);
			host.SetItems(this.RootItems);
			this.History = host;
			System.Windows.Controls.Border hostBorder = host.RootBorder;
			// The host's root border is placed at x = 248 on sliderCanvas; 248 is also the track
			// width used for both clips below.
			LayoutHelper.PlaceOnCanvas(this.sliderCanvas, hostBorder, new System.Windows.Point(248.0, 0.0));
			System.Windows.Size trackSize = new System.Windows.Size(248.0, 20.0);
			Canvas selectorCanvas = this.WorkCanvas;
			// The selector clip binds to Selector.SelectedItemProperty and is 248 - 10 = 238 wide
			// and 22 high. With its 3 unit right margin, it sits at (0, 10) on the work canvas.
			Items.ClipBinding selectorBinding = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Selector, System.Windows.Controls.Primitives.Selector.SelectedItemProperty, PropertyPaths.LookupKeyField(AttributeNames.Ellipsis), new System.Windows.Size(trackSize.Width - 10.0, 22.0));
			selectorBinding.Direction = App.Tree.ItemKind.ClipDirection.Right;
			BoardLayout.ClipControl selectorClip = new BoardLayout.ClipControl(selectorBinding);
			selectorClip.Margin = new System.Windows.Thickness(0.0, 1.0, 3.0, 1.0);
			selectorClip.ValueChanged += new BoardLayout.ClipControl.ClipChangedHandler(this.OnSelectItem);
			App.Tree.ItemKind.PlaceClip(selectorCanvas, selectorClip, new System.Windows.Point(0.0, 10.0));
			this.trackClips.Add(selectorClip);
			// The selector clip is also exposed as Toolbar and starts hidden, so it does not draw
			// or take input until its Visibility is changed.
			this.Toolbar = selectorClip;
			this.Toolbar.Visibility = System.Windows.Visibility.Hidden;
			Canvas durationCanvas = this.WorkCanvas;
			// The duration clip is a spinner bound to Timeline.DurationProperty with limits 1 and
			// 999999 and the full 248 by 20 track size, placed 30 units below the selector at (0,
			// 40).
			Items.ClipBinding durationBinding = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Spinner, System.Windows.Media.Animation.Timeline.DurationProperty, PropertyPaths.LookupKeyField(AttributeNames.Duration), 1.0, 999999.0, trackSize);
			BoardLayout.ClipControl durationClip = new BoardLayout.ClipControl(durationBinding);
			durationClip.Margin = new System.Windows.Thickness(0.0, 1.0, 0.0, 1.0);
			durationClip.ValueChanged += new BoardLayout.ClipControl.ClipChangedHandler(this.OnSelectItem);
			App.Tree.ItemKind.PlaceClip(durationCanvas, durationClip, new System.Windows.Point(0.0, 40.0));
			this.trackClips.Add(durationClip);
			this.rulerClip = durationClip;
			this.rulerClip.Visibility = System.Windows.Visibility.Hidden;
			// A ZIndex of 1 draws the duration clip above sibling elements that keep the default
			// of 0 on the same canvas.
			System.Windows.Controls.Panel.SetZIndex(this.rulerClip, 1);
			// The ruler panel is created at 248 by 180, the same width as the tracks, but this
			// method does not add it to any parent.
			this.rulerPanel = new RulerPanel(new System.Windows.Size(248.0, 180.0));
		}
	}
}

/*
 * Builds the page's header strip and its hidden options panel entirely in code as WPF elements.
 * BuildHeader places icons, a title, and navigation, close, settings and lock buttons at fixed
 * offsets inside TuLJb15CWN, wires each one to a click or drag handler, and ends by calling
 * BuildOptionsPanel, which adds its own canvas to TuLJb15CWN and so needs it to exist first.
 * Controls that must stay reachable after construction are kept in fields. Buttons that share one
 * position start with only one of them visible.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using App.Strings;
using App.Tree;
using App.Visuals;
using AnimationTimelines;
using BoardLayout;
using SettingsLookup;
using ToolTips;
using ArrowButton = Controls.ArrowButton;

namespace Editors
{
    partial class AlbumEditorPage : EditorPages.EditorPageBase
    {
	private void BuildHeader()
	{
		// The main icon sits at the left edge (x 5), ahead of the prev/next arrows at x 50 and 70,
		// so it always has a slot whether or not the recording icon follows.
		Image image = ItemKind.LoadImage(AttributeNames.MainIcon);

		image.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.MainIcon);
		image.MouseLeftButtonUp += OnMainIconClick;

		ItemKind.AddChild(TuLJb15CWN, image, new Point(5, 2));
		// The recording icon is added only for recording items; otherwise the slot at x 25, y 2
		// stays empty, and the title at x 90 does not shift.
		if(ItemKind.IsRecording)
		{
			image = ItemKind.LoadImage(AttributeNames.RecordingIcon);
			image.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.RecordingIcon);
			image.MouseLeftButtonUp += OnRecordingIconClick;
			ItemKind.AddChild(TuLJb15CWN, image, new Point(25, 2));
		}
		TextBlock title = new TextBlock();
		title.Text = PropertyPaths.LookupKeyField(AttributeNames.HeaderTitle);
		title.FontSize = 12;
		title.Foreground = new SolidColorBrush(ItemKind.IconColor);
		ItemKind.AddChild(TuLJb15CWN, title, new Point(90, 2));

		// The title block is kept in aie so its text can be changed later without searching the
		// visual tree.
		aie = title;

		ArrowButton button = new ArrowButton(ArrowButton.ToolIcon.ArrowLeft,
		new Size(18, 18), new Size(12, 10),
		new SolidColorBrush(ItemKind.PrimaryColor),
		new SolidColorBrush(ItemKind.ForegroundColor),
		new SolidColorBrush(ItemKind.BorderColor));
		LayoutHelper.AddChild(TuLJb15CWN, button, new Point(50, 0));
		button.MouseLeftButtonUp += OnPreviousClick;

		button = new ArrowButton(ArrowButton.ToolIcon.ArrowRight,
		new Size(18, 18), new Size(12, 10),
		new SolidColorBrush(ItemKind.PrimaryColor),
		new SolidColorBrush(ItemKind.ForegroundColor),
		new SolidColorBrush(ItemKind.BorderColor));
		LayoutHelper.AddChild(TuLJb15CWN, button, new Point(70, 0));
		button.MouseLeftButtonUp += OnNextClick;

		button = new ArrowButton(ArrowButton.ToolIcon.Close,
		new Size(18, 20), new Size(12, 14),
		new SolidColorBrush(ItemKind.PrimaryColor),
		new SolidColorBrush(ItemKind.ForegroundColor),
		new SolidColorBrush(ItemKind.BorderColor));
		// The close button is anchored from the right edge of dHMJpcm47y rather than TuLJb15CWN.
		// For example, a width of 300 places it at x 270.
		LayoutHelper.AddChild(TuLJb15CWN, button, new Point(dHMJpcm47y.Width - 30, 0));
		button.MouseLeftButtonUp += OnCornerButtonClick;
		button.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.CornerButton);

		image = ItemKind.LoadImage(AttributeNames.DropTargetIcon);
		// The drop target is positioned from TuLJb15CWN's own width (width minus 55, y 20) and
		// capped at 30 high, so it tracks the header's right edge.
		ItemKind.AddChild(TuLJb15CWN, image, new Point(TuLJb15CWN.Width - 55, 20));
		image.Height = 30;

		Ur5JkYv5xR = image;
		// AllowDrop must be true, or WPF never raises the four drag events wired below on this
		// image.
		Ur5JkYv5xR.AllowDrop = true;
		Ur5JkYv5xR.DragEnter += OnDropTargetDragEnter;
		Ur5JkYv5xR.DragLeave += OnDropTargetDragLeave;
		Ur5JkYv5xR.DragOver += OnDropTargetDragOver;
		Ur5JkYv5xR.Drop += OnDropTargetDrop;

		button = new ArrowButton(ArrowButton.ToolIcon.Settings,
		new Size(18, 18), new Size(14, 14),
		new SolidColorBrush(ItemKind.PrimaryColor),
		new SolidColorBrush(ItemKind.ForegroundColor),
		new SolidColorBrush(ItemKind.BorderColor));
		ItemKind.AddChild(TuLJb15CWN, button, new Point(4, 29));
		button.MouseLeftButtonUp += OnSideButtonClick;
		button.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.SideButton);

		// The unlocked (aio) and locked (kBjd5OTONM) buttons occupy the same point (25, 28) and
		// share OnLockToggleClick. Both react on MouseLeftButtonDown, unlike the other header
		// buttons, which use Up.
		aio = new ArrowButton(ArrowButton.ToolIcon.Unlocked,
		new Size(18, 18), new Size(12, 11),
		new SolidColorBrush(ItemKind.PrimaryColor),
		new SolidColorBrush(ItemKind.ForegroundColor),
		new SolidColorBrush(ItemKind.BorderColor));
		ItemKind.AddChild(TuLJb15CWN, aio, new Point(25, 28));
		aio.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.LockToggle);
		aio.MouseLeftButtonDown += OnLockToggleClick;

		kBjd5OTONM = new ArrowButton(ArrowButton.ToolIcon.Locked,
		new Size(20, 20), new Size(16, 16),
		new SolidColorBrush(ItemKind.PrimaryColor),
		new SolidColorBrush(ItemKind.ForegroundColor),
		new SolidColorBrush(ItemKind.BorderColor));
		LayoutHelper.AddChild(TuLJb15CWN, kBjd5OTONM, new Point(25, 28));
		// The locked button starts hidden, so the unlocked one is what shows first at that shared
		// position.
		kBjd5OTONM.Visibility = Visibility.Hidden;
		kBjd5OTONM.MouseLeftButtonDown += OnLockToggleClick;
		kBjd5OTONM.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.LockToggle);

		// Runs last because the options canvas is added as a child of TuLJb15CWN.
		BuildOptionsPanel();
	}

	private void BuildOptionsPanel()
	{
		// aim holds every option control below, so toggling its Visibility shows or hides the
		// whole panel at once. It starts hidden.
		aim = new Canvas();
		LayoutHelper.AddChild(TuLJb15CWN, aim, new Point(50, 28));
		aim.Visibility = Visibility.Hidden;

		// The four layout-mode buttons use the constructor overload that also takes HoverColor,
		// and they are all stacked at (0, 0). Only the first stays visible, and all four route to
		// OnLayoutModeClick.
		ArrowButton b = new ArrowButton(
ArrowButton.ToolIcon.Layout1,
	new Size(18, 18), new Size(16, 16),
	new SolidColorBrush(ItemKind.PrimaryColor),
	new SolidColorBrush(ItemKind.ForegroundColor),
new SolidColorBrush(ItemKind.HoverColor),
new SolidColorBrush(ItemKind.BorderColor));
		ItemKind.AddChild(aim, b, new Point(0, 0));
		b.MouseLeftButtonUp += OnLayoutModeClick;
		b.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.LayoutMode);

		autoModeButton = b;

		b = new ArrowButton(ArrowButton.ToolIcon.Layout2,
	new Size(18, 18), new Size(16, 16),
	new SolidColorBrush(ItemKind.PrimaryColor),
	new SolidColorBrush(ItemKind.ForegroundColor),
new SolidColorBrush(ItemKind.HoverColor),
new SolidColorBrush(ItemKind.BorderColor));
		ItemKind.AddChild(aim, b, new Point(0, 0));
		b.Visibility = Visibility.Hidden;
		b.MouseLeftButtonUp += OnLayoutModeClick;
		b.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.LayoutMode);

		cropModeButton = b;

		b = new ArrowButton(ArrowButton.ToolIcon.Layout3,
	new Size(18, 18), new Size(16, 16),
	new SolidColorBrush(ItemKind.PrimaryColor),
	new SolidColorBrush(ItemKind.ForegroundColor),
new SolidColorBrush(ItemKind.HoverColor),
new SolidColorBrush(ItemKind.BorderColor));
		ItemKind.AddChild(aim, b, new Point(0, 0));
		b.Visibility = Visibility.Hidden;
		b.MouseLeftButtonUp += OnLayoutModeClick;
		b.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.LayoutMode);

		fillModeButton = b;

		b = new ArrowButton(ArrowButton.ToolIcon.Layout4,
	new Size(18, 18), new Size(16, 16),
	new SolidColorBrush(ItemKind.PrimaryColor),
	new SolidColorBrush(ItemKind.ForegroundColor),
new SolidColorBrush(ItemKind.HoverColor),
new SolidColorBrush(ItemKind.BorderColor));
		ItemKind.AddChild(aim, b, new Point(0, 0));
		b.Visibility = Visibility.Hidden;
		b.MouseLeftButtonUp += OnLayoutModeClick;
		b.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.LayoutMode);

		fitModeButton = b;

		// Portrait and landscape buttons share (20, 0) and OnOrientationClick. They are stored in
		// copyButton and pasteButton respectively.
		b = new ArrowButton(ArrowButton.ToolIcon.Portrait,
	new Size(18, 18), new Size(14, 12),
	new SolidColorBrush(ItemKind.PrimaryColor),
	new SolidColorBrush(ItemKind.ForegroundColor),
new SolidColorBrush(ItemKind.BorderColor));
		ItemKind.AddChild(aim, b, new Point(20, 0));
		b.MouseLeftButtonUp += OnOrientationClick;

		copyButton = b;
		b.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Orientation);

		b = new ArrowButton(ArrowButton.ToolIcon.Landscape,
	new Size(18, 18), new Size(14, 12),
	new SolidColorBrush(ItemKind.PrimaryColor),
	new SolidColorBrush(ItemKind.ForegroundColor),
new SolidColorBrush(ItemKind.BorderColor));
		ItemKind.AddChild(aim, b, new Point(20, 0));
		b.MouseLeftButtonUp += OnOrientationClick;

		pasteButton = b;

		isHovering = false;
		  b.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Orientation);

		// Portrait and landscape overlap at (20, 0). After this line only landscape is visible,
		// and isHovering was set to false just above.
		copyButton.Visibility = Visibility.Hidden;

		Polygon poly = new Polygon();
		poly.Fill = new SolidColorBrush(ItemKind.ForegroundColor);
		// The polygon's shape comes from VWxJncdddA, and OnvJgOSbQV rides along in Tag so
		// OnRowToggleClick can read it from the sender.
		poly.Points = VWxJncdddA;
		ItemKind.AddChild(aim, poly, new Point(40, 10));
		poly.MouseLeftButtonUp += OnRowToggleClick;

		poly.Tag = OnvJgOSbQV;

		// These two move buttons use the prepared brushes L3hdOniEnf, aDjdfNB0Yy and rHrdQNmFlj
		// instead of new ItemKind brushes, and are kept in KwNdshglA2 and LDwdiBcgDE.
		b = new ArrowButton(ArrowButton.ToolIcon.ArrowLeft,
	new Size(16, 16), new Size(12, 12), L3hdOniEnf,	aDjdfNB0Yy, rHrdQNmFlj);
		ItemKind.AddChild(aim, b, new Point(50, 0));
		b.MouseLeftButtonUp += MoveItemLeft;
		KwNdshglA2 = b;

		b = new ArrowButton(ArrowButton.ToolIcon.ArrowRight,
	new Size(16, 16), new Size(12, 12), L3hdOniEnf,	aDjdfNB0Yy, rHrdQNmFlj);
		ItemKind.AddChild(aim, b, new Point(70, 0));
		b.MouseLeftButtonUp += MoveItemRight;
		LDwdiBcgDE = b;

		// Each cell is half of dHMJpcm47y's width less 2, by 20 high. A width of 300 gives s =
		// 298×20 and s1 = 149×20.
		Size s = new Size(dHMJpcm47y.Width -2, 20);
		Size s1 = new Size(s.Width/2, s.Height);

		Grid header =new Grid();
		// The grid is two rows of 20 plus 1, so it is 41 high, with two equal columns.
		header.Height = (s.Height * 2) + 1;
		header.Margin = new Thickness(0, 0, 0, 2);
		header.ColumnDefinitions.Add(new ColumnDefinition());
		header.ColumnDefinitions.Add(new ColumnDefinition());
		header.RowDefinitions.Add(new RowDefinition());
		header.RowDefinitions.Add(new RowDefinition());

		// The grid is placed at x −40, which pulls it back toward the left of the panel's own x 50
		// offset so the wide grid is not pushed right.
		LayoutHelper.AddChild(aim, header, new Point(-40, 22));


		// The horizontal control's label joins FirstLabel and FirstLabelSuffix. The vertical
		// control uses SecondLabel alone, and both get the same SetBounds(1, 1000, 1, false).
		var d = new ClipBinding(ItemKind.ClipKind.Range, ItemKind.ClipDirection.Horizontal,
PropertyPaths.LookupKeyField(AttributeNames.FirstLabel) + PropertyPaths.LookupKeyField(AttributeNames.FirstLabelSuffix), s1);
		d.SetBounds(1, 1000, 1, false);

		var bg = new ClipControl(d);
		// List order matters: the horizontal control is first and the vertical one second when
		// ArrangeCellRowsFlat lays them into the grid.
		List<ClipControl> list = new List<ClipControl>();
		list.Add(bg);
		d = new ClipBinding(ItemKind.ClipKind.Range, ItemKind.ClipDirection.Vertical,
PropertyPaths.LookupKeyField(AttributeNames.SecondLabel), s1);
		d.SetBounds(1, 1000, 1, false);

		bg = new ClipControl(d);
		list.Add(bg);
		ClipControl.ArrangeCellRowsFlat(header, list, s);

		// The list is kept in EigdBsMJIR and the grid in eS6dHJAR5b, so the controls and their
		// container remain reachable after this method returns. The grid starts hidden.
		EigdBsMJIR = list;

		eS6dHJAR5b = header;
		eS6dHJAR5b.Visibility = Visibility.Hidden;
	}

    }
}

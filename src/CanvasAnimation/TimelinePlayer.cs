using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BOd9csaz4DWYQqiFRlg;
using CkNWgVaELqeSNobY9EX;
using dOTWgi6JKY0hfGag85t;
using dTNFHYN7MpJ517KTRUc;
using o5Grbxa6USP9co7CWBB;
using q;
using Transitions;
namespace CanvasAnimation
{
/// <summary>
/// <para>Builds and drives the timed playback of the animated elements of a page.</para>
/// </summary>
internal partial class TimelinePlayer
{
/// <summary>
/// <para>Layout of the page being played.</para>
/// </summary>
public MEAQHDN0yvbJTgKZINV.PageLayout stateRoot;
/// <summary>
/// <para>Clock of the page's timeline.</para>
/// </summary>
public qFRDS1V4XU67WoQVS0.PlaybackClock clock;
public OQvxhu6AL8ll0KNBgy0.ElementContext player;
public List<ag.AnimationStep> Segments;
public List<object> Nodes;
public List<aMIubhCHrVrYJsuM9AL.PathData> Paths;
public List<Point[]> PointSets;
public List<object> PreviousNodes;
public Window HostWindow;
protected Canvas overlayCanvas;
public Rect Bounds;
public y5TDpp6OEPGeu4E0iPA.Marker PrimaryMarker;
public y5TDpp6OEPGeu4E0iPA.Marker SecondaryMarker;
public TimelinePlayer Parent;
public UIElement Element;
public jKpJldNMILvGEXULgNR.ElementSnapshot ActiveTrack;
public List<XhtqUcR2stlUlZn2xH.Keyframe> Keyframes;
public Storyboard Story;
public ObjectAnimationUsingKeyFrames ObjectAnimation;
public Id3HY6IJSDdlhBIFNR.PlaybackClock Source;
public TimeSpan TotalDuration;
public TimeSpan Offset;
public Q6iejP4O5sXVRY1umPd.KeyDefinitions.PlaybackOptions Options;
public List<B11Ze3JMMhGfl0awId9.Cue> Cues;
public bool HasCues;
public int RepeatCount;
public string DefaultText;
public string Xaml;
public List<jKpJldNMILvGEXULgNR.ElementSnapshot> Tracks;
public List<Q6iejP4O5sXVRY1umPd.KeyDefinitions.MarkerInfo> Markers;
public bool IsPlaying;
public bool IsPaused;
public bool IsReversed;
public TextBlock Label;
private int loopCounter;
public int StartIndex;
public int EndIndex;
private System.Windows.Threading.DispatcherTimer progressTimer;
public System.Windows.Threading.DispatcherTimer ResumeTimer;
private TimeSpan lastPosition;
public AVXd7eCuMgpmsp4jYsP.LookupTable Lookup;
public Owners.OwnerContext Render;
public Steppers.Stepper Ticker;
public double IntervalSeconds;
/// <summary>
/// <para>Creates a player with empty collections and default settings.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public TimelinePlayer() : base()
{
this.Offset = TimeSpan.Zero;
this.HasCues = false;
this.IsPlaying = false;
this.IsPaused = false;
this.IsReversed = false;
this.loopCounter = 0;
this.IntervalSeconds = 0d;
this.clock = new qFRDS1V4XU67WoQVS0.PlaybackClock();
this.Nodes = new List<object>();
this.Segments = new List<ag.AnimationStep>();
this.Paths = new List<aMIubhCHrVrYJsuM9AL.PathData>();
this.PointSets = new List<Point[]>();
// The default bounds start at the origin and take their size from the Width and Height values in
// KeyDefinitions.
this.Bounds = new Rect(0, 0, Q6iejP4O5sXVRY1umPd.KeyDefinitions.bweJkHhlbW.Width, Q6iejP4O5sXVRY1umPd.KeyDefinitions.bweJkHhlbW.Height);
this.PreviousNodes = new List<object>();
this.Keyframes = new List<XhtqUcR2stlUlZn2xH.Keyframe>();
this.Cues = new List<B11Ze3JMMhGfl0awId9.Cue>();
this.Lookup = new AVXd7eCuMgpmsp4jYsP.LookupTable();
this.Parent = null;
this.DefaultText = PMLDBiC82OcwOM4qO2l.Defaults.EvbDI8IyTy;
this.stateRoot = new MEAQHDN0yvbJTgKZINV.PageLayout();
}
/// <summary>
/// <para>Rebuilds the timelines of all nodes, paths and the storyboard of the <see cref="T:CanvasAnimation.TimelinePlayer"/>.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void RebuildTimelines()
{
// The clock and the source are reset before the layout is rebuilt, so the shifts below use the
// source's position after its reset.
this.clock.hWKJnB3dk();
// Let the playback source reset itself first. //
if(!(this.Source == null))
{
this.Source.L44P6imsJ();
}
this.stateRoot.y8gJCV8ky();
// Collects every prepared node into a new group. //
Group group = new Group();
foreach(object node in this.Nodes)
{
// Types are matched exactly with GetType(), so subclasses of these node types fall through every
// branch.
if(node.GetType() == typeof(Group))
{
Group childGroup = (Group)node;
if(childGroup.DGB4T5sfm())
{
// The results of the calls on the children are not checked, and the children are never added to
// the new group.
foreach(object child in childGroup.XWLUCWaG1)
{
if(child.GetType() == typeof(Group))
{
((Group)child).DGB4T5sfm();
}
if(child.GetType() == typeof(Clip))
{
((Clip)child).__n6ef6a652adb16e3e9da7239c();
}
if(child.GetType() == typeof(AnimatedElements.AnimatedElementBase))
{
((AnimatedElements.AnimatedElementBase)child).__n6ef6a652adb16e3e9da7239c();
}
if(child.GetType() == typeof(ImageElement))
{
((ImageElement)child).__n6ef6a652adb16e3e9da7239c();
}
}
}
}
// A node joins the group only when its preparation call returns true.
if(node.GetType() == typeof(Clip))
{
Clip clip = (Clip)node;
if(clip.__n6ef6a652adb16e3e9da7239c())
{
group.XWLUCWaG1.Add(clip);
}
}
if(node.GetType() == typeof(EffectClip))
{
EffectClip effectClip = (EffectClip)node;
if(effectClip.__n6ef6a652adb16e3e9da7239c())
{
group.XWLUCWaG1.Add(effectClip);
}
}
if(node.GetType() == typeof(AnimatedElements.AnimatedElementBase))
{
AnimatedElements.AnimatedElementBase elementBase = (AnimatedElements.AnimatedElementBase)node;
if(elementBase.__n6ef6a652adb16e3e9da7239c())
{
group.XWLUCWaG1.Add(elementBase);
}
}
if(node.GetType() == typeof(AnimatedElement))
{
AnimatedElement animatedElement = (AnimatedElement)node;
if(animatedElement.BeginPlayback())
{
group.XWLUCWaG1.Add(animatedElement);
}
}
if(node.GetType() == typeof(ImageElement))
{
ImageElement imageElement = (ImageElement)node;
if(imageElement.__n6ef6a652adb16e3e9da7239c())
{
group.XWLUCWaG1.Add(imageElement);
}
}
if(node.GetType() == typeof(MoveClip))
{
MoveClip moveClip = (MoveClip)node;
if(moveClip.__n6ef6a652adb16e3e9da7239c())
{
group.XWLUCWaG1.Add(moveClip);
}
}
}
// An empty group is never added to the layout.
if(group.XWLUCWaG1.Count > 0)
{
this.stateRoot.UZrJmfA5wZ.Add(group);
}
// Stores the points of every valid path in the shape the layout asks for. //
this.PointSets.Clear();
foreach(aMIubhCHrVrYJsuM9AL.PathData path in this.Paths)
{
if(path.EAbJmwyUY())
{
if(path.SuffYxi9I.Count > 0)
{
// The layout's kind decides which of the path's point lists is copied. Paths with no points in
// SuffYxi9I are skipped whatever the kind.
if(this.stateRoot.YcWJ8uLPUf == Q6iejP4O5sXVRY1umPd.KeyDefinitions.bANJWggdGl(Q6iejP4O5sXVRY1umPd.KeyDefinitions.s72jtS4L52qZRbm9H31.ClosedPolygon))
{
this.PointSets.Add(path.pfA5daCYP.ToArray());
}
else if(this.stateRoot.YcWJ8uLPUf == Q6iejP4O5sXVRY1umPd.KeyDefinitions.bANJWggdGl(Q6iejP4O5sXVRY1umPd.KeyDefinitions.s72jtS4L52qZRbm9H31.MultiPolyline))
{
this.PointSets.Add(path.Zwy8BVGWe.ToArray());
}
else
{
this.PointSets.Add(path.SuffYxi9I.ToArray());
}
}
}
}
// Loads the storyboard and moves its begin times to the current playback position. //
if(Xaml != null)
{
// XamlReader.Parse throws on malformed markup, so a bad Xaml string stops the rebuild here; a root
// of any type other than Storyboard is ignored.
object parsed = System.Windows.Markup.XamlReader.Parse(this.Xaml);
if(parsed != null && parsed.GetType() == typeof(Storyboard))
{
this.Story = (Storyboard)parsed;
foreach(Timeline timeline in this.Story.Children)
{
// Only positive begin times at or after the current position plus Offset are moved. For example, a
// begin of 10 s with a position of 4 s and an Offset of 2 s becomes 4 s, while a begin of 5 s
// stays at 5 s.
if(timeline.BeginTime > TimeSpan.Zero && !(this.Source == null))
{
if(timeline.BeginTime >= this.Source.yDg0gNJod + this.Offset)
{
timeline.BeginTime = timeline.BeginTime - (this.Source.yDg0gNJod + this.Offset);
}
}
}
}
}
if(!(this.Ticker == null))
{
this.Ticker.lAGk7YRJD();
}
}
/// <summary>
/// <para>Loads the playback settings, the storyboard and the nodes of the <see cref="T:CanvasAnimation.TimelinePlayer"/>.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void LoadTimelineState()
{
// Takes the playback settings from the source. //
if(!(this.Source == null))
{
this.Source.SiRajPodD();
this.Options = this.Source.MNv28s8vL;
this.Cues = this.Source.x0f8mQDCp;
this.RepeatCount = this.Source.S2YpU24Lq;
this.TotalDuration = this.Source.ij;
// HasCues is only set to true here, never reset, so a later source without cues leaves an earlier
// true value in place.
if(!(this.Source.x0f8mQDCp == null || !(this.Source.x0f8mQDCp.Count > 0)))
{
this.HasCues = true;
}
}
// Loads the storyboard and moves its begin times to the source's position. //
if(this.Xaml != null)
{
object parsed = System.Windows.Markup.XamlReader.Parse(this.Xaml);
if(parsed != null && parsed.GetType() == typeof(Storyboard))
{
this.Story = (Storyboard)parsed;
foreach(Timeline timeline in this.Story.Children)
{
// Unlike RebuildTimelines, this shift leaves Offset out: a begin of 10 s at a source position of 4
// s becomes 6 s.
if(timeline.BeginTime > TimeSpan.Zero && !(this.Source == null))
{
if(timeline.BeginTime >= this.Source.yDg0gNJod)
{
timeline.BeginTime = timeline.BeginTime - this.Source.yDg0gNJod;
}
}
}
}
}
SequenceGroup sequence = null;
// Only the first SequenceGroup is taken. The break is needed because the list is changed inside
// the loop.
for(int index = 0; index < this.Nodes.Count; index++)
{
if(this.Nodes[index].GetType() == typeof(SequenceGroup))
{
sequence = (SequenceGroup)this.Nodes[index];
this.Nodes.Remove(sequence);
break;
}
}
if(this.Parent != null)
// Shares the layout with the parent player. //
{
// The parent gets the same layout object, so later changes to either player's layout show in both.
this.Parent.stateRoot = this.stateRoot;
}
// PreviousNodes keeps the old list without the sequence, and Nodes becomes the sequence's children
// or an empty list when none was found.
this.PreviousNodes = this.Nodes;
if(sequence != null)
{
this.Nodes = sequence.XWLUCWaG1;
}
else
{
this.Nodes = new List<object>();
}
if(!(this.Ticker == null))
{
this.Ticker.lAGk7YRJD();
}
}
/// <summary>
/// <para>Moves the playback position when seeking is enabled.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void SeekTo(TimeSpan position)
{
bool canSeek = this.stateRoot.lHpQ1x2Se;
if(!canSeek)
{
return;
}
// Positions that are not greater than clock.E0SBFjGKo are ignored, as are all positions when the
// layout disallows seeking.
if(position > this.clock.E0SBFjGKo)
{
this.clock.ii = position;
}
}
/// <summary>
/// <para>Stops the ticker and starts playback again.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void ResetPlayback()
{
this.StopTicker();
this.yDg0gNJod();
}
/// <summary>
/// <para>Stops the ticking timer and applies the nodes.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void OnSourceTick(object sender, EventArgs e)
{
// The cast throws if the sender is not a DispatcherTimer. Stopping the timer makes each timer fire
// once.
System.Windows.Threading.DispatcherTimer timer = (System.Windows.Threading.DispatcherTimer)sender;
timer.Stop();
this.ApplyNodes();
}
/// <summary>
/// <para>Starts the storyboard, applies every group and starts the ticker.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
protected void ApplyNodes()
{
// The storyboard is started only when it exists and has at least one child.
if(!(this.Story == null || !(this.Story.Children.Count > 0)))
{
this.GcYoyFclD();
}
// Only nodes of exactly type Group are applied; other node types are skipped.
foreach(object node in this.Nodes)
{
if(node.GetType() == typeof(Group))
{
Group group = (Group)node;
this.MNv28s8vL(group);
}
}
this.StartTicker();
}
/// <summary>
/// <para>Starts a timer that steps the ticker after the set interval.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void StartTicker()
{
if(!(Ticker == null))
{
// Each call creates a new one-shot timer. An IntervalSeconds of 0.5 fires after 500 ms, and the
// default of 0 fires on the next dispatcher pass.
System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
timer.Interval = TimeSpan.FromSeconds((double)this.IntervalSeconds);
timer.Tick += new EventHandler(this.OnTicked);
timer.Start();
}
}
/// <summary>
/// <para>Stops the ticker.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void StopTicker()
{
if(!(Ticker == null))
{
this.Ticker.RcCvOKvU8();
}
}
/// <summary>
/// <para>Stops the timer and steps the ticker.</para>
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
private void OnTicked(object sender, EventArgs e)
{
// This handler stops its own timer before stepping, so the ticker steps once per StartTicker call.
System.Windows.Threading.DispatcherTimer timer = (System.Windows.Threading.DispatcherTimer)sender;
timer.Stop();
if(!(this.Ticker == null))
{
this.Ticker.DGB4T5sfm();
}
}
}
}

/*
 * Wraps an image element on a canvas and reads, captures, restores and animates its transform and
 * layout values. BeginPlayback rebuilds the element from stored XAML strings and a stored
 * position, Clone copies it, and BuildStoryboard fills another element's storyboard from this
 * one's Timelines. GetAnimatedValue, CaptureState, RestoreState and FindPropertyOwner look inside
 * RenderTransform only when it is exactly a TransformGroup, matching its TranslateTransform,
 * ScaleTransform, RotateTransform and SkewTransform children. For canvas position, opacity and
 * size they fall back to the element itself.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Linq;
using System.Windows.Media.Imaging;
using AnimatedElements;
using Owners;
using ElementSnapshots;

namespace Transitions{
	//class that describes the picture
	internal class AnimatedElement: AnimatedElementBase{
		
		//animation list
		public List<ElementSnapshot>  StateSnapshots;
		//transitions on things connected with the image
		public List<Timeline>  Timelines = null;
		//pointer on the board
		public OwnerContext ParentContext = null;
		//controls, if the animations for this pic are only from selected animations or not
		public Boolean RewriteTimelines = false;

		/// <summary>
		/// ayb, which Clone uses as the render-transform origin, starts at the centre (0.5, 0.5).
		/// </summary>
		public AnimatedElement(){
			ayb = new System.Windows.Point(0.5,0.5);
			XWLUCWaG1 = 1.0;
			iqhPhNoX0 = Defaults.RkwD2fSSqW;
		}
		
		public void ReadXml(XmlNode e){
		}
		
		//updates image according to all in variables(is opposite to previous)
		public override bool BeginPlayback(){
			// RcCvOKvU8 runs first; if hyEa5bTbG is then true, the method returns false without
			// touching the element.
			RcCvOKvU8();
			if(hyEa5bTbG){
				bool result=false;
			return (result);}
			// Copies kHKNt0hKo into aP9g7PalT before aym runs.
			aP9g7PalT=kHKNt0hKo;aym();
			// Both XAML strings are parsed inside one try whose exceptions are swallowed, so a
			// failure on the storyboard string also skips the transform string. A result is kept
			// only when its type is exactly Storyboard or TransformGroup, and a null string leaves
			// ayf or the current transform unchanged.
			try{if(NwajURNPG!=null){object resultObject=System.Windows.Markup.XamlReader.Parse(NwajURNPG);if(resultObject!=null&&resultObject.GetType()==typeof(Storyboard)){ayf=(Storyboard)resultObject;}}
			if(xcADWt12I!=null){object resultObject=System.Windows.Markup.XamlReader.Parse(xcADWt12I);if(resultObject!=null&&resultObject.GetType()==typeof(TransformGroup)){TransformGroup xTransformGroup=(TransformGroup)resultObject;U0gH0OhTf.RenderTransform=xTransformGroup;}}}catch{}
			// Only the X and Y of H1xKCh0Jf are applied here, not its Width and Height.
			Canvas.SetLeft(Lne8APla8, H1xKCh0Jf.X);
			Canvas.SetTop(Lne8APla8, H1xKCh0Jf.Y);
			if(S1CzQRJer!=null){S1CzQRJer.lAGk7YRJD();}
			
			// Reaching this point reports success even if the XAML parsing above failed.
			bool result2=true;
			return (result2);
		}
		
		//creates object which is like copy of current
		public AnimatedElement Clone(){
			AnimatedElement result=new AnimatedElement();
			
			// The copy gets its own image from Vtiek9N4c, and aye is set only when that image has
			// a source, which is cast to BitmapImage.
			result.U0gH0OhTf=Vtiek9N4c();
			if(result.U0gH0OhTf.Source!=null)result.aye=(BitmapImage)result.U0gH0OhTf.Source;
			
			// Point and Rect are copied by value, so later changes to this element's geometry
			// don't reach the clone.
			result.ayb=new System.Windows.Point(ayb.X,ayb.Y);
			result.wm9tr90BN =wm9tr90BN;
			result.a0BdWA6x3 =a0BdWA6x3;
			result.H1xKCh0Jf=new System.Windows.Rect(H1xKCh0Jf.X,H1xKCh0Jf.Y,H1xKCh0Jf.Width,H1xKCh0Jf.Height);
			// The transform is taken from AnimationHelpers.HDEJa2PRFU rather than copied from this
			// element.
			result.U0gH0OhTf.RenderTransformOrigin=new System.Windows.Point(ayb.X, ayb.Y);
			result.U0gH0OhTf.RenderTransform=AnimationHelpers.HDEJa2PRFU();
			// Lne8APla8 and U0gH0OhTf then refer to the same Image, so methods that read Lne8APla8
			// act on the cloned image.
			result.Lne8APla8 = result.U0gH0OhTf;
			return (result);
		}
		
		//creates the animation
		public void BuildStoryboard(AnimatedElement e){
			// With no Timelines, e keeps its storyboard and Timelines.
			if(Timelines==null){return;}
			Storyboard xStoryboard=new Storyboard();
			foreach(Timeline xTimeline in Timelines){
				// With RewriteTimelines set, each timeline is added as is. Otherwise
				// AnimationHelpers.pWlkfykJq derives one for e, and only a result that is a
				// different object is added, so a timeline returned unchanged is dropped.
				if(RewriteTimelines){xStoryboard.Children.Add(xTimeline);}
				else{
					Timeline xnewTimeLine = AnimationHelpers.pWlkfykJq(xTimeline,this,e);
					if(xnewTimeLine!=xTimeline){
						xStoryboard.Children.Add(xnewTimeLine);
					}
				}
			}
			// e.ayf is replaced even by an empty storyboard, but e.Timelines only when at least
			// one timeline was added. For example, three timelines all returned unchanged give e
			// an empty storyboard while its old Timelines remain.
			e.ayf=xStoryboard;
			
			if(xStoryboard.Children.Count>0)e.Timelines = xStoryboard.Children.ToList();
		}
		
		//helper function, returns a property value for a dependency property
		public double GetAnimatedValue(System.Windows.DependencyProperty e){
			// Returns 0 both when there is no element and when the property is not handled below,
			// so 0 cannot tell a missing value from a real zero.
			if(Lne8APla8==null)
				return (0);
			// Children are scanned in order and the first child of the matching type answers; a
			// transform property with no matching child falls through the element checks and ends
			// as 0.
			if(Lne8APla8.RenderTransform!=null && Lne8APla8.RenderTransform.GetType()==typeof(TransformGroup)){
				TransformGroup xTransformGroup = (TransformGroup)Lne8APla8.RenderTransform;
				foreach(Transform xTransform in xTransformGroup.Children){
					if(xTransform.GetType()==typeof(TranslateTransform)){
						if(e == TranslateTransform.XProperty)
							return (((TranslateTransform)xTransform).X);
						if(e == TranslateTransform.YProperty)
							return (((TranslateTransform)xTransform).Y);
					}
					if(xTransform.GetType()==typeof(ScaleTransform)){
						if(e == ScaleTransform.ScaleXProperty)
							return (((ScaleTransform)xTransform).ScaleX);
						if(e == ScaleTransform.ScaleYProperty)
							return (((ScaleTransform)xTransform).ScaleY);
					}
					if(xTransform.GetType()==typeof(RotateTransform)){
						if(e == RotateTransform.AngleProperty)
							return (((RotateTransform)xTransform).Angle);
					}
					if(xTransform.GetType()==typeof(SkewTransform)){
						if(e == SkewTransform.AngleXProperty)
							return (((SkewTransform)xTransform).AngleX);
						if(e == SkewTransform.AngleYProperty)
							return (((SkewTransform)xTransform).AngleY);
					}
				}
			}
			if(e == Canvas.LeftProperty)
					return (Canvas.GetLeft(Lne8APla8));
			if(e == Canvas.TopProperty)
					return (Canvas.GetTop(Lne8APla8));
			if(e == UIElement.OpacityProperty)
					return (Lne8APla8.Opacity);
			// Width and Height expect the element to be an Image.
			if(e == FrameworkElement.WidthProperty)
					return (((Image)Lne8APla8).Width);
			if(e == FrameworkElement.HeightProperty)
					return (((Image)Lne8APla8).Height);
			// CenterX and CenterY come from RenderTransformOrigin, a relative point, so the
			// centred default gives 0.5, not a pixel position.
			if(e == RotateTransform.CenterXProperty)
					return (Lne8APla8.RenderTransformOrigin.X);
			if(e == RotateTransform.CenterYProperty)
					return (Lne8APla8.RenderTransformOrigin.Y);
			return (0);
		}
		
		//object to undo or redo animation
		public ElementSnapshot CaptureState(){
			// The snapshot is filled only when the element has a TransformGroup; otherwise even
			// position and opacity keep their default values.
			ElementSnapshot result = new ElementSnapshot();
			if(Lne8APla8!=null && Lne8APla8.RenderTransform!=null && Lne8APla8.RenderTransform.GetType()==typeof(TransformGroup)){
				TransformGroup xTransformGroup = (TransformGroup)Lne8APla8.RenderTransform;
				// Unlike GetAnimatedValue, a later child of the same type overwrites values taken
				// from an earlier one.
				foreach(Transform xTransform in xTransformGroup.Children){
					if(xTransform.GetType()==typeof(TranslateTransform)){
						result.TranslateX = ((TranslateTransform)xTransform).X;
						result.TranslateY = ((TranslateTransform)xTransform).Y;
					}
					if(xTransform.GetType()==typeof(ScaleTransform)){
						result.ScaleX = ((ScaleTransform)xTransform).ScaleX;
						result.ScaleY = ((ScaleTransform)xTransform).ScaleY;
					}
					if(xTransform.GetType()==typeof(RotateTransform)){
						result.Angle = ((RotateTransform)xTransform).Angle;
					}
					if(xTransform.GetType()==typeof(SkewTransform)){
						result.SkewX = ((SkewTransform)xTransform).AngleX;
						result.SkewY = ((SkewTransform)xTransform).AngleY;
					}
				}
				result.Left = Canvas.GetLeft(Lne8APla8);
				result.Top = Canvas.GetTop(Lne8APla8);
				result.Opacity = Lne8APla8.Opacity;
				// Width and Height come from wm9tr90BN and a0BdWA6x3, not from the element.
				result.Width = wm9tr90BN;
				result.Height = a0BdWA6x3;
			}
			return (result);
		}
		
		//undos or redos for one property
		public void RestoreState(ElementSnapshot e){
			// Only the property named in e.Property is restored and the other snapshot values are
			// ignored, so undoing several properties takes one call each. An origin change keeps
			// the other axis as it is.
			if(e.Property == RotateTransform.CenterXProperty){
				Lne8APla8.RenderTransformOrigin=new System.Windows.Point(e.Origin.X,Lne8APla8.RenderTransformOrigin.Y);
			}
			if(e.Property == RotateTransform.CenterYProperty){
				Lne8APla8.RenderTransformOrigin=new System.Windows.Point(Lne8APla8.RenderTransformOrigin.X,e.Origin.Y);
			}
			// Every child of the matching type receives the value, so two children of the same
			// type are both set.
			if(Lne8APla8!=null && Lne8APla8.RenderTransform!=null && Lne8APla8.RenderTransform.GetType()==typeof(TransformGroup)){
				TransformGroup xTransformGroup = (TransformGroup)Lne8APla8.RenderTransform;
				foreach(Transform xTransform in xTransformGroup.Children){
					if(xTransform.GetType()==typeof(TranslateTransform)){
						TranslateTransform xTranslateTransform = (TranslateTransform) xTransform;
						if(e.Property == TranslateTransform.XProperty){
							xTranslateTransform.X = e.TranslateX;
						}
						if(e.Property == TranslateTransform.YProperty){
							xTranslateTransform.Y = e.TranslateY;
						}
					}
					if(xTransform.GetType()==typeof(RotateTransform)){
						RotateTransform xRotateTransform = (RotateTransform) xTransform;
						if(e.Property == RotateTransform.AngleProperty){
							xRotateTransform.Angle = e.Angle;
						}
					}
					if(xTransform.GetType()==typeof(ScaleTransform)){
						ScaleTransform xScaleTransform = (ScaleTransform) xTransform;
						if(e.Property == ScaleTransform.ScaleXProperty){
							xScaleTransform.ScaleX = e.ScaleX;
						}
						if(e.Property == ScaleTransform.ScaleYProperty){
							xScaleTransform.ScaleY = e.ScaleY;
						}
					}
					if(xTransform.GetType()==typeof(SkewTransform)){
						SkewTransform xSkewTransform = (SkewTransform) xTransform;
						if(e.Property == SkewTransform.AngleXProperty){
							xSkewTransform.AngleX = e.SkewX;
						}
						if(e.Property == SkewTransform.AngleYProperty){
							xSkewTransform.AngleY = e.SkewY;
						}
					}
				}
			}
			if(e.Property == UIElement.OpacityProperty){
				Lne8APla8.Opacity = e.Opacity;
			}
			if(e.Property == Canvas.TopProperty){
				Canvas.SetTop(Lne8APla8, e.Top);
			}
			if(e.Property == Canvas.LeftProperty){
				Canvas.SetLeft(Lne8APla8, e.Left);
			}
			// Width and Height expect the element to be an Image.
			if(e.Property == FrameworkElement.WidthProperty){
				((Image)Lne8APla8).Width = e.Width;
			}
			if(e.Property == FrameworkElement.HeightProperty){
				((Image)Lne8APla8).Height = e.Height;
			}
		}
		
		//helper function
		public object FindPropertyOwner(System.Windows.DependencyProperty e){
			// Returns the transform child that holds the property, or the element itself for any
			// other property such as Canvas.Left or Opacity. Without a TransformGroup the element
			// is returned even for transform properties.
			if(Lne8APla8 == null)
				return (null);
			object result=Lne8APla8;
			if(Lne8APla8.RenderTransform!=null && Lne8APla8.RenderTransform.GetType()==typeof(TransformGroup)){
				TransformGroup xTransformGroup = (TransformGroup)Lne8APla8.RenderTransform;
				foreach(Transform xTransform in xTransformGroup.Children){
					if(xTransform.GetType()==typeof(TranslateTransform)){
						if(e == TranslateTransform.XProperty || e == TranslateTransform.YProperty){
							result =xTransform;
							// The first matching child wins.
							break;
						}
					}
					if(xTransform.GetType()==typeof(RotateTransform)){
						if(e == RotateTransform.AngleProperty){
							result =xTransform;
							break;
						}
					}
					if(xTransform.GetType()==typeof(ScaleTransform)){
						if(e == ScaleTransform.ScaleXProperty || e == ScaleTransform.ScaleYProperty){
							result =xTransform;
							break;
						}
					}
					if(xTransform.GetType()==typeof(SkewTransform)){
						if(e == SkewTransform.AngleYProperty || e == SkewTransform.AngleXProperty){
							result =xTransform;
							break;
						}
					}
				}
			}
			return (result);
		}
	}
}

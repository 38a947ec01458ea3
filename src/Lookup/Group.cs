using System.Collections.Generic;
using System.Windows;

namespace Lookup
{
	/// <summary>
	/// A named group of clips and images on a page. Prepare prepares every member and fails when
	/// the group is hidden or a member fails; Arrange lines the members up left to right from the
	/// group's top left, the group's bounds then holding them all.
	/// </summary>
	internal class Group
	{
		public string Name;
		public Rect Bounds;
		public bool IsHidden;
		public List<object> Elements = new List<object>();

		public Group Clone()
		{
			Group copy = (Group)MemberwiseClone();
			copy.Elements = new List<object>();
			foreach (object element in Elements)
			{
				if (element.GetType() == typeof(Clip)) copy.Elements.Add(((Clip)element).Clone());
				else if (element.GetType() == typeof(ImageElement)) copy.Elements.Add(((ImageElement)element).Clone());
				else if (element.GetType() == typeof(Group)) copy.Elements.Add(((Group)element).Clone());
				else copy.Elements.Add(element);
			}
			return copy;
		}

		public bool Prepare()
		{
			if (IsHidden) return false;
			foreach (object element in Elements)
			{
				if (element.GetType() == typeof(Clip) && !((Clip)element).Prepare()) return false;
				if (element.GetType() == typeof(ImageElement) && !((ImageElement)element).Prepare()) return false;
				if (element.GetType() == typeof(Group) && !((Group)element).Prepare()) return false;
			}
			return true;
		}

		public void Arrange()
		{
			double x = Bounds.X;
			double height = 0d;
			foreach (object element in Elements)
			{
				Rect bounds;
				if (element.GetType() == typeof(Clip)) bounds = ((Clip)element).Bounds;
				else if (element.GetType() == typeof(ImageElement)) bounds = ((ImageElement)element).Bounds;
				else if (element.GetType() == typeof(Group)) bounds = ((Group)element).Bounds;
				else continue;
				bounds = new Rect(x, Bounds.Y, bounds.Width, bounds.Height);
				if (element.GetType() == typeof(Clip)) ((Clip)element).Bounds = bounds;
				else if (element.GetType() == typeof(ImageElement)) ((ImageElement)element).Bounds = bounds;
				else ((Group)element).Bounds = bounds;
				x += bounds.Width;
				if (bounds.Height > height) height = bounds.Height;
			}
			Bounds = new Rect(Bounds.X, Bounds.Y, x - Bounds.X, height);
		}
	}
}

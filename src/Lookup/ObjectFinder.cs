/*
 * Finds a named element on the page whose key matches and swaps it for a prepared copy. Find walks
 * KeyDefinitions.Pages and, on each page with a matching Key, scans Elements for the first object
 * of one of the listed types whose Name equals Name. It stores that object in Found and calls
 * PrepareFound, which clones it and runs Prepare (and Arrange for groups), setting Found to null
 * if Prepare fails. Key and Name must be set before Find runs.
 */
using System.Collections.Generic;
using AnimatedElements;

namespace Lookup
{
	internal class ObjectFinder
	{
		public string Key;

		public string Name;

		/// <summary>
		/// Set to null when Prepare fails; left unchanged by Find when nothing matches.
		/// </summary>
		public object Found;

		public ObjectFinder()
		{
		}

		public ObjectFinder(string e)
		{
			this.Key = e;
		}

		public ObjectFinder(string e, string n)
		{
			this.Key = e;
			this.Name = n;
		}

		public void Find()
		{
			if (KeyDefinitions.Pages != null)
			{
				using (List<BoardPage>.Enumerator enumerator = KeyDefinitions.Pages.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						BoardPage e = enumerator.Current;
						if (e.Key == Key)
						{
							using (List<object>.Enumerator enumerator2 = e.Elements.GetEnumerator())
							{
								while (enumerator2.MoveNext())
								{
									object n = enumerator2.Current;
									// Types are compared exactly, so an instance of a subclass of
									// a listed type is skipped. Each break ends only the scan of
									// this page, so a later page with the same key can replace
									// Found.
									if (n.GetType() == typeof(AnimatedElementBase) && ((AnimatedElementBase)n).Name == Name)
									{
										Found = n;
										PrepareFound();
										break;
									}
									if (n.GetType() == typeof(Clip) && ((Clip)n).Name == Name)
									{
										Found = n;
										PrepareFound();
										break;
									}
									if (n.GetType() == typeof(ImageElement) && ((ImageElement)n).Name == Name)
									{
										Found = n;
										PrepareFound();
										break;
									}
									if (n.GetType() == typeof(Group) && ((Group)n).Name == Name)
									{
										Found = n;
										PrepareFound();
										break;
									}
									if (n.GetType() == typeof(TaggedValue) && ((TaggedValue)n).Name == Name)
									{
										Found = n;
										PrepareFound();
										break;
									}
									if (n.GetType() == typeof(IdentifiedValue) && ((IdentifiedValue)n).Name == Name)
									{
										Found = n;
										PrepareFound();
										break;
									}
								}
							}
						}
					}
				}
			}
		}

		private void PrepareFound()
		{
			if (Found == null)
			{
				return;
			}
			if (Found.GetType() == typeof(AnimatedElementBase))
			{
				// The page's element is cloned before Prepare runs, so the copy in Found is the
				// one that gets prepared, not the stored element.
				AnimatedElementBase animated = ((AnimatedElementBase)Found).Clone();
				if (!animated.Prepare())
				{
					Found = null;
					return;
				}
				else
				{
					Found = animated;
				}
			}
			if (Found.GetType() == typeof(Clip))
			{
				Clip clip = ((Clip)Found).Clone();
				if (!clip.Prepare())
				{
					Found = null;
					return;
				}
				else
				{
					Found = clip;
				}
			}
			if (Found.GetType() == typeof(ImageElement))
			{
				ImageElement image = ((ImageElement)Found).Clone();
				if (!image.Prepare())
				{
					Found = null;
					return;
				}
				else
				{
					Found = image;
				}
			}
			if (Found.GetType() == typeof(Group))
			{
				Group group = ((Group)Found).Clone();
				if (!group.Prepare())
				{
					Found = null;
					return;
				}
				else
				{
					group.Arrange();
					Found = group;
				}
			}
			// Tagged and identified values are only cloned, never prepared, so they cannot end as
			// null here.
			if (Found.GetType() == typeof(TaggedValue))
			{
				TaggedValue tagged = ((TaggedValue)Found).Clone();
				Found = tagged;
			}
			if (Found.GetType() == typeof(IdentifiedValue))
			{
				IdentifiedValue identified = ((IdentifiedValue)Found).Clone();
				Found = identified;
			}
		}
	}
}

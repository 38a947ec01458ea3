/*
 * Picks which control strips to show for the layout's preset, and sets value bounds on some of
 * them while it picks. It reads the layout's Preset once and walks the strips in order. Each strip
 * is tested against a series of independent checks on its Address.Binding and the preset. A strip
 * is copied into a new list when a check matches, and strips that match nothing are dropped. For
 * the Expander preset the layout's ThemeName also decides which strips are kept.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using App.Strings;
using BoardLayout;
using Charting;
using ClipDirection = App.Tree.ItemKind.ClipDirection;
using FilterMode = Presentation.Filters.FilterMode;

namespace ParameterCatalog
{
	internal partial class ParameterFactory
	{
		/// <summary>
		/// Returns a new list that keeps the input order, so an empty input gives an empty list.
		/// The checks are separate ifs rather than else-ifs, but the preset sets that share a
		/// binding do not overlap, so a strip is added at most once per call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<ClipControl> FilterStrips(List<ClipControl> strips, ChartLayout layout)
		{
			// The preset is read once, so every strip is judged against the same preset.
			FilterMode type = layout.Preset;
			// The result is a fresh list, so the caller's list keeps all its items. Only the Gate
			// and Limiter branches change a strip, through its Address bounds.
			List<ClipControl> newselected = new List<ClipControl>();
			foreach (ClipControl hud_item in strips)
			{
				// Knee is kept for every preset except these four, including presets that have no
				// other branch below.
				if (hud_item.Address.Binding == ClipDirection.Knee)
				{
					if ((((type != FilterMode.ExpanderCompressorType_DeEsser) && 
						(type != FilterMode.ExpanderCompressorType_Leveler)) && 
						(type != FilterMode.ExpanderCompressorType_Ducker)) && 
						(type != FilterMode.ExpanderCompressorType_Maximizer))
					{
						newselected.Add(hud_item);
					}
				}
				// This is the same rule as for Knee except that Ducker is not excluded. With
				// Ducker, for example, Lookahead is kept and Knee is dropped.
				if (hud_item.Address.Binding == ClipDirection.Lookahead)
				{
					if (((type != FilterMode.ExpanderCompressorType_DeEsser) && 
						(type != FilterMode.ExpanderCompressorType_Leveler)) && 
						(type != FilterMode.ExpanderCompressorType_Maximizer))
					{
						newselected.Add(hud_item);
					}
				}
				// Threshold and Ratio are kept here only for the one-knob and two-knob
				// compressors. Expander keeps them in its own branch further down.
				if (((hud_item.Address.Binding == ClipDirection.Threshold) || 
					(hud_item.Address.Binding == ClipDirection.Ratio)))
				{
					if (((type == FilterMode.ExpanderCompressorType_Compressor_OneKnob) || 
						(type == FilterMode.ExpanderCompressorType_Compressor_TwoKnob)))
					{
						newselected.Add(hud_item);
					}
				}
				// These five common controls are kept for the two gate presets and the plain
				// compressor, but not for Limiter.
				if ((((type == FilterMode.ExpanderCompressorType_GateSideChain) || 
					(type == FilterMode.ExpanderCompressorType_Gate)) || 
					(type == FilterMode.ExpanderCompressorType_Compressor)))
				{
					if ((hud_item.Address.Binding == ClipDirection.InputGain))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.OutputGain))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.Mix))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.Bypass))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.Meter))
					{
						newselected.Add(hud_item);
					}
				}
				// Gate sets ranges together with selecting: Attack and Release get 0 to 1, and the
				// two shapes get -1 to 2 (Limiter below gives its release shape -2 to 2). The
				// change is made through the strip's Address, so it affects the passed-in strips.
				if ((type == FilterMode.ExpanderCompressorType_Gate))
				{
					if ((hud_item.Address.Binding == ClipDirection.Attack))
					{
						newselected.Add(hud_item);
						hud_item.Address.SetBounds(0, 1, 0.01, false);
					}
					if ((hud_item.Address.Binding == ClipDirection.AttackShape))
					{
						newselected.Add(hud_item);
						hud_item.Address.SetBounds(-1, 2, 0.01, false);
					}
					if ((hud_item.Address.Binding == ClipDirection.Release))
					{
						newselected.Add(hud_item);
						hud_item.Address.SetBounds(0, 1, 0.01, false);
					}
					if ((hud_item.Address.Binding == ClipDirection.ReleaseShape))
					{
						newselected.Add(hud_item);
						hud_item.Address.SetBounds(-1, 2, 0.01, false);
					}
				}
				// Limiter keeps the four envelope strips but rebounds only ReleaseShape. Attack,
				// AttackShape and Release keep whatever bounds their Address already has.
				if ((type == FilterMode.ExpanderCompressorType_Limiter))
				{
					if ((hud_item.Address.Binding == ClipDirection.Attack))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.AttackShape))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.Release))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.ReleaseShape))
					{
						newselected.Add(hud_item);
						hud_item.Address.SetBounds(-2, 2, 0.01, false);
					}
				}
				// Only the plain compressor adds Range, Makeup and Detector on top of the common
				// controls above.
				if ((type == FilterMode.ExpanderCompressorType_Compressor))
				{
					if ((hud_item.Address.Binding == ClipDirection.Range))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.Makeup))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.Detector))
					{
						newselected.Add(hud_item);
					}
				}
				if ((type == FilterMode.ExpanderCompressorType_Expander))
				{
					// The theme picks one pair. With the Capacity theme Expander keeps Attack and
					// Release, and with any other theme it keeps Range and Hold.
					if ((layout.ThemeName == AttributeNames.Capacity))
					{
						if ((hud_item.Address.Binding == ClipDirection.Attack))
						{
							newselected.Add(hud_item);
						}
						if ((hud_item.Address.Binding == ClipDirection.Release))
						{
							newselected.Add(hud_item);
						}
					}
					else
					{
						if ((hud_item.Address.Binding == ClipDirection.Range))
						{
							newselected.Add(hud_item);
						}
						if ((hud_item.Address.Binding == ClipDirection.Hold))
						{
							newselected.Add(hud_item);
						}
					}
					// Threshold, Ratio and the three side-chain strips are kept for Expander
					// whichever theme is set.
					if ((hud_item.Address.Binding == ClipDirection.Threshold)
						|| (hud_item.Address.Binding == ClipDirection.Ratio))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.SideChain))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.SideChainFilter))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.SideChainListen))
					{
						newselected.Add(hud_item);
					}
				}
				// Both multiband presets keep just Band and Crossover here, plus Knee and
				// Lookahead from the checks above.
				if (((type == FilterMode.ExpanderCompressorType_MultiBand) || 
					(type == FilterMode.ExpanderCompressorType_MultiBand_Lite)))
				{
					if ((hud_item.Address.Binding == ClipDirection.Band))
					{
						newselected.Add(hud_item);
					}
					if ((hud_item.Address.Binding == ClipDirection.Crossover))
					{
						newselected.Add(hud_item);
					}
				}
			}
			// The result holds the same strip objects as the input, so any bounds set above also
			// show in the caller's list.
			return newselected;
		}
	}
}

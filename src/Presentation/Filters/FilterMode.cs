/*
 * Declares the preset kinds as one enum, numbered from 0 upward in the order listed, with no
 * explicit values.
 */
namespace Presentation.Filters
{
    /// <summary>
    /// The kind of a chart or shape preset: a visual filter, an audio-dynamics strip type or a
    /// shape layout.
    /// </summary>
    internal enum FilterMode
    {
        /// <summary>
        /// Blur is 0 and each later member is one more, so inserting or reordering a member
        /// renumbers every member after it.
        /// </summary>
        Blur,
        Sharpen,
        Glow,
        Bloom,
        DropShadow,
        InnerShadow,
        ColorAdjust,
        ColorReplace,
        ColorTint,
        ColorMatrix,
        ChromaKey,
        Wave,
        Ripple,
        /// <summary>
        /// The dynamics strip types run from 13 here to 25 at MultiBand_Lite.
        /// </summary>
        ExpanderCompressorType_DeEsser,
        ExpanderCompressorType_Leveler,
        ExpanderCompressorType_Ducker,
        ExpanderCompressorType_Maximizer,
        ExpanderCompressorType_Compressor_OneKnob,
        ExpanderCompressorType_Compressor_TwoKnob,
        ExpanderCompressorType_GateSideChain,
        ExpanderCompressorType_Gate,
        ExpanderCompressorType_Compressor,
        ExpanderCompressorType_Limiter,
        ExpanderCompressorType_Expander,
        ExpanderCompressorType_MultiBand,
        ExpanderCompressorType_MultiBand_Lite,
        /// <summary>
        /// The shape layouts start at 26 and end with Fish at 33.
        /// </summary>
        Pieces,
        C5eMPiecePie,
        C5eMVPiecePie,
        ChainLinks,
        YingyangLinks,
        vLinks,
        Linear,
        Fish,
    }
}

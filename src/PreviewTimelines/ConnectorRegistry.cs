using System.Windows;
using System.Windows.Media;
using AnimatedLayout;
using Charts;
using Hosting;

namespace PreviewTimelines
{
    /// <summary>
    /// The preview timeline of an effect host: it times the host's deferred items (those shown
    /// after the host's own animation). It draws on no canvas of its own; uiaXocO8D is raised when
    /// a clip is picked, Vnk1ABRwn when one is taken off.
    /// </summary>
    internal class ConnectorRegistry : ChartControl
    {
        public event ResizeHandle uiaXocO8D
        {
            add { vGk3dJ31pS += value; }
            remove { vGk3dJ31pS -= value; }
        }

        public event ResizeHandle Vnk1ABRwn
        {
            add { QAb3QfPb5o += value; }
            remove { QAb3QfPb5o -= value; }
        }

        public ConnectorRegistry(Size size, Color background, Color rowColor, Color hoverColor)
            : base(null, size, background, rowColor, hoverColor)
        {
        }

        /// <summary>
        /// Lists the effect host whose deferred items this page times; their clips go on the
        /// host's deferred track, shown here.
        /// </summary>
        public void Register(EffectHostBase host)
        {
            AddEntry(host);
            host.DeferredTrack = TrackOr(host.DeferredTrack);
            if (host.DeferredTrack.Parent == null) rows.Children.Add(host.DeferredTrack);
            Tag = host;
        }
    }
}

using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using AnimatedLayout;
using App.Strings;

namespace ParticleEffects
{
    internal static class ParticleFactory
    {
        /// <summary>
        /// A new particle in the model's first colour. Its size is the model's Count6 (10 when
        /// unset), shrunk by up to the model's Value20 fraction at random. The sparkle shape
        /// (snIdeaktNv) is a four-point star, any other shape a dot.
        /// </summary>
        public static Particle NbcdZLhhr(EffectModels.EffectModel model)
        {
            double size = model.o2A2PSwAW > 0 ? model.o2A2PSwAW : 10;
            size = size * (1 - model.Value20 * App.Tree.ItemKind.Randomizer.NextDouble());
            Brush fill = new SolidColorBrush(model.ThemeColor1.A == 0 ? Colors.White : model.ThemeColor1);
            Shape shape;
            if (model.rHh3wfxHJp == AttributeNames.snIdeaktNv)
            {
                Polygon star = new Polygon();
                double h = size / 2, q = size / 8;
                star.Points = new PointCollection(new[] { new Point(h, 0), new Point(h + q, h - q), new Point(size, h), new Point(h + q, h + q), new Point(h, size), new Point(h - q, h + q), new Point(0, h), new Point(h - q, h - q) });
                shape = star;
            }
            else
            {
                shape = new Ellipse();
            }
            shape.Width = size;
            shape.Height = size;
            shape.Fill = fill;
            Particle particle = new Particle();
            particle.Size = new Size(size, size);
            particle.P7Hfljb5i = shape;
            return particle;
        }
    }
}

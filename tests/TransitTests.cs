using System.Collections.Generic;
using App.Strings;
using Routing;
using Transit.Settings;
using Transits;
using Xunit;

namespace App.Tests
{
    public class TransitTests
    {
        static PageLayout Set(string name, double value = 0, bool on = false, bool[] flags = null)
            => new PageLayout { Name = name, Value = value, BoolValue = on, Flags = flags };

        [Fact]
        public void TransitConfig_DefaultsDependOnName()
        {
            var plain = new TransitConfig("other");
            var named = new TransitConfig(AttributeNames.Ol9ejiV04I);

            // A name without a preset gets all four flags true, StartTime 100 and FinalValue 2.
            Assert.True(plain.Looping && plain.Clamped && plain.Visible && plain.Enabled);
            Assert.Equal(100, plain.StartTime);
            Assert.Equal(2, plain.FinalValue);
            Assert.False(named.Looping || named.Clamped);
            Assert.True(named.Visible && named.Enabled);
        }

        [Fact]
        public void TransitConfig_ApplyTransitsOverridesEachKeyInListOrder()
        {
            var config = new TransitConfig("other");
            config.ApplyTransits(new List<PageLayout>
            {
                Set(AttributeNames.Dgpbiind6o, 40),
                Set(AttributeNames.kucbEP6Y5n, 9.7),
                Set(AttributeNames.adq, 7),
                Set(AttributeNames.adq, 8),
                Set(AttributeNames.ZSCb8psqii, on: false),
                Set(AttributeNames.n9slVbfpo2, flags: new[] { false, false, true }),
                Set(AttributeNames.ads, 0.25),
                Set(AttributeNames.HhYngVLlWy, 3),
                Set("unknown", 55),
            });

            Assert.Equal(40, config.StartTime);
            // A value of 9.7 is stored as 9, so it is truncated and not rounded.
            Assert.Equal(9, config.EndTime);
            Assert.Equal(100, config.HoldTime);
            // Two entries share this key, and the later one (8) wins.
            Assert.Equal(8, config.FadeTime);
            Assert.False(config.Reversed);
            Assert.True(config.Enabled);
            Assert.False(config.Visible);
            Assert.False(config.Looping);
            Assert.True(config.Clamped);
            Assert.Equal(0.25, config.FinalValue);
            Assert.Equal(3, config.Priority);
            // Steps 2 comes from the flags array false, false, true, where the one set flag is at
            // index 2.
            Assert.Equal(2, config.Steps);

            // A null list leaves every field as it was.
            config.ApplyTransits(null);
            Assert.Equal(40, config.StartTime);
        }

        [Fact]
        public void RouteProfile_PresetOverridesOnlyTheFieldsItNames()
        {
            var plain = new RouteProfile("other");
            var ladder = new RouteProfile(AttributeNames.Ladder);

            // The Ladder preset changes only the fields it names. MaxStops rises from the default
            // 5 to 10.
            Assert.Equal(5, plain.MaxStops);
            Assert.Equal(10, ladder.MaxStops);
            Assert.Equal(6, ladder.MinStops);
            Assert.Equal(5, ladder.Level);
            Assert.Equal(10, ladder.Priority);
            Assert.True(ladder.UseSmoothing);
        }
    }
}

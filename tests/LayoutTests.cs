using System;
using AnimationTimelines;
using nVCyv4B7tYOfeOTQDO9;
using Xunit;

namespace App.Tests
{
    public class LayoutTests
    {
        [Fact]
        public void Parsers_ReadBackWhatTheWritersWrite()
        {
            Assert.Equal(42, LayoutHelper.ParseInt(42.ToString()));
            Assert.Equal(-7, LayoutHelper.ParseInteger((-7).ToString()));
            Assert.True(LayoutHelper.ParseFlag(true.ToString()));
            Assert.False(LayoutHelper.ParseFlag(false.ToString()));
            Assert.Equal("a <b> & c", LayoutHelper.ParseText("a <b> & c"));
        }

        [Fact]
        public void Parsers_RejectMalformedValues()
        {
            Assert.Throws<FormatException>(() => LayoutHelper.ParseInt("4.5"));
            Assert.Throws<FormatException>(() => LayoutHelper.ParseFlag("yes"));
        }

        [Fact]
        public void Register_NamesAnObjectOnceAndResetForgetsIt()
        {
            LayoutHelper.Reset();
            object first = new object();
            object second = new object();

            LayoutHelper.Register(first);
            string name = ChartItem.GetRegisteredName(first);
            LayoutHelper.Register(first);
            LayoutHelper.Register(second);

            Assert.NotNull(name);
            Assert.Equal(name, ChartItem.GetRegisteredName(first));
            Assert.Equal(2, ChartItem.bft.Count);
            Assert.NotEqual(name, ChartItem.GetRegisteredName(second));
            Assert.Same(first, ChartItem.FindByName(name));

            LayoutHelper.ResetAll();
            Assert.Null(ChartItem.GetRegisteredName(first));
            Assert.Null(ChartItem.FindByName(name));
        }
    }
}

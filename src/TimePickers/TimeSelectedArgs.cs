using System;
using App.Tree;

namespace TimePickers
{
    /// <summary>
    /// What a time picker chose: a date with a time of day, or a time span alone (Time).
    /// </summary>
    internal class TimeSelectedArgs : EventArgs
    {
        public ItemKind.ScheduleEventKind Kind;
        public DateTime Date;
        public TimeSpan Time;

        public TimeSelectedArgs(ItemKind.ScheduleEventKind kind, DateTime date, TimeSpan time)
        {
            Kind = kind;
            Date = date;
            Time = time;
        }
    }
}

/*
 * Turns a ClipDirection member into one stored value of the host or its parent: a double, an
 * integer part of a duration, or resolved text. Each method tests the member against a fixed chain
 * of equality checks and takes the first match. Duration figures come from TimeSpans on a
 * RenderState. Other numbers and text come from Parent.Model, and text always passes through one
 * of two key resolvers before it is returned. The methods only read shared state and keep none of
 * their own, so each answer reflects Parent, RenderState and Model at the moment of the call, and
 * no call order is required. An unmatched member gets a neutral default (0.0, 0 or null) rather
 * than an exception, and a separate lookup by dependency property returns the host's Element.
 */
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;

namespace AnimatedLayout
{
    internal partial class EffectHostBase
    {
        /// <summary>
        /// Returns a number for a. The first four members read TimeSpan durations from
        /// Parent.RenderState through TotalSeconds, so fractions and whole minutes survive: a 2.25
        /// s exit duration gives 2.25, not 2. Every later member reads a numeric property of
        /// Parent.Model, converted implicitly to double when it is assigned to b. Any other value
        /// of a gets 0.0, including a member handled only by the other methods or an integer cast
        /// to ClipDirection that names no member. That 0.0 comes after 53 comparisons.
        /// </summary>
        public double GetTotalSeconds(App.Tree.ItemKind.ClipDirection a)
        {
            // b has no initializer, so C#'s definite-assignment check forces every branch of the
            // chain to set it. A new branch that forgets to assign b fails to compile instead of
            // returning an arbitrary value.
            double b;
            // e holds the negation of the current match test: it is false exactly when a equals
            // the member being tested, which is why each branch is entered on !e. The same
            // variable is reused for every later test, so its value only matters right after it is
            // assigned.
            bool e = !(a == App.Tree.ItemKind.ClipDirection.ExitTotalSeconds);
            if (!e)
            {
                // TotalSeconds counts the whole duration, minutes and fraction included. An exit
                // duration of 1 min 2.5 s gives 62.5 here, while GetTimeComponent reports the same
                // kind of duration as its 0–59 seconds part and its 0–999 milliseconds part.
                b = this.Parent.RenderState.ExitDuration.TotalSeconds;
            }
            else
            {
                // Reached only when a is not the exit member. The tests run in order, so if two
                // ClipDirection members shared one underlying value, the earlier test would take
                // every such call. A new member therefore needs a distinct value for its branch to
                // be reachable.
                e = !(a == App.Tree.ItemKind.ClipDirection.EntranceTotalSeconds);
                if (!e)
                {
                    // A zero entrance TimeSpan gives 0.0, the same result as an unmatched member.
                    // Callers cannot tell the two cases apart from the returned value alone.
                    b = this.Parent.RenderState.EntranceDuration.TotalSeconds;
                }
                else
                {
                    e = !(a == App.Tree.ItemKind.ClipDirection.StartDelaySeconds);
                    if (!e)
                    {
                        // TotalSeconds keeps the sign of the TimeSpan, so a negative start delay
                        // comes back as a negative number of seconds instead of being clamped to
                        // zero.
                        b = this.Parent.RenderState.StartDelay.TotalSeconds;
                    }
                    else
                    {
                        e = !(a == App.Tree.ItemKind.ClipDirection.DisplaySeconds);
                        if (!e)
                        {
                            // Last of the four RenderState durations. Every test after this one
                            // reads Parent.Model, and the code applies no unit conversion there,
                            // so each of those results is whatever the model stores.
                            b = this.Parent.RenderState.DisplayDuration.TotalSeconds;
                        }
                        else
                        {
                            e = !(a == App.Tree.ItemKind.ClipDirection.Value44);
                            if (!e)
                            {
                                // The model property is converted implicitly to double on
                                // assignment, so an int of 3 becomes 3.0. No range check or
                                // clamping happens, so any value the model holds passes straight
                                // through to the caller.
                                b = this.Parent.Model.Value44;
                            }
                            else
                            {
                                e = !(a == App.Tree.ItemKind.ClipDirection.Value43);
                                if (!e)
                                {
                                    // Like every model branch, this re-reads this.Parent and then
                                    // Model on each call. Nothing is cached, so a change to the
                                    // model is visible on the very next call.
                                    b = this.Parent.Model.Value43;
                                }
                                else
                                {
                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value56);
                                    if (!e)
                                    {
                                        // The model members are tested in an order unrelated to
                                        // their numeric suffixes (44 before 43, 12 after 51). As
                                        // long as the members have distinct values, reordering
                                        // these tests changes only which comparisons run first,
                                        // never a result.
                                        b = this.Parent.Model.Value56;
                                    }
                                    else
                                    {
                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value46);
                                        if (!e)
                                        {
                                            b = this.Parent.Model.Value46;
                                        }
                                        else
                                        {
                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value47);
                                            if (!e)
                                            {
                                                b = this.Parent.Model.Value47;
                                            }
                                            else
                                            {
                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value53);
                                                if (!e)
                                                {
                                                    // Each branch is an independent property read. None
                                                    // of these model values is checked against the
                                                    // RenderState durations above or against each other,
                                                    // so inconsistent settings are returned exactly as
                                                    // stored.
                                                    b = this.Parent.Model.Value53;
                                                }
                                                else
                                                {
                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value90);
                                                    if (!e)
                                                    {
                                                        b = this.Parent.Model.Value90;
                                                    }
                                                    else
                                                    {
                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value54);
                                                        if (!e)
                                                        {
                                                            b = this.Parent.Model.Value54;
                                                        }
                                                        else
                                                        {
                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value55);
                                                            if (!e)
                                                            {
                                                                b = this.Parent.Model.Value55;
                                                            }
                                                            else
                                                            {
                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value88);
                                                                if (!e)
                                                                {
                                                                    b = this.Parent.Model.Value88;
                                                                }
                                                                else
                                                                {
                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value60);
                                                                    if (!e)
                                                                    {
                                                                        b = this.Parent.Model.Value60;
                                                                    }
                                                                    else
                                                                    {
                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value61);
                                                                        if (!e)
                                                                        {
                                                                            b = this.Parent.Model.Value61;
                                                                        }
                                                                        else
                                                                        {
                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value93);
                                                                            if (!e)
                                                                            {
                                                                                b = this.Parent.Model.Value93;
                                                                            }
                                                                            else
                                                                            {
                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value94);
                                                                                if (!e)
                                                                                {
                                                                                    b = this.Parent.Model.Value94;
                                                                                }
                                                                                else
                                                                                {
                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value49);
                                                                                    if (!e)
                                                                                    {
                                                                                        // The chain is linear, so a branch's position sets
                                                                                        // its cost: this is the 19th test, and a lookup that
                                                                                        // lands here first runs eighteen failed comparisons.
                                                                                        b = this.Parent.Model.Value49;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value50);
                                                                                        if (!e)
                                                                                        {
                                                                                            b = this.Parent.Model.Value50;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value51);
                                                                                            if (!e)
                                                                                            {
                                                                                                b = this.Parent.Model.Value51;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value12);
                                                                                                if (!e)
                                                                                                {
                                                                                                    // Value12 through Value14 are tested only after
                                                                                                    // Value51. Finding the branch for a given member
                                                                                                    // means scanning the chain, not looking for a
                                                                                                    // numeric position.
                                                                                                    b = this.Parent.Model.Value12;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value13);
                                                                                                    if (!e)
                                                                                                    {
                                                                                                        b = this.Parent.Model.Value13;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value14);
                                                                                                        if (!e)
                                                                                                        {
                                                                                                            b = this.Parent.Model.Value14;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value25);
                                                                                                            if (!e)
                                                                                                            {
                                                                                                                b = this.Parent.Model.Value25;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value26);
                                                                                                                if (!e)
                                                                                                                {
                                                                                                                    b = this.Parent.Model.Value26;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value27);
                                                                                                                    if (!e)
                                                                                                                    {
                                                                                                                        b = this.Parent.Model.Value27;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value19);
                                                                                                                        if (!e)
                                                                                                                        {
                                                                                                                            b = this.Parent.Model.Value19;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value20);
                                                                                                                            if (!e)
                                                                                                                            {
                                                                                                                                b = this.Parent.Model.Value20;
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value21);
                                                                                                                                if (!e)
                                                                                                                                {
                                                                                                                                    b = this.Parent.Model.Value21;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value22);
                                                                                                                                    if (!e)
                                                                                                                                    {
                                                                                                                                        b = this.Parent.Model.Value22;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value84);
                                                                                                                                        if (!e)
                                                                                                                                        {
                                                                                                                                            // Value84 and Value85 are tested as an adjacent pair
                                                                                                                                            // here, while Value86 and Value87 come two tests
                                                                                                                                            // later, after Value62 and Value63. Pairing by
                                                                                                                                            // suffix does not hold throughout the chain.
                                                                                                                                            b = this.Parent.Model.Value84;
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value85);
                                                                                                                                            if (!e)
                                                                                                                                            {
                                                                                                                                                b = this.Parent.Model.Value85;
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value62);
                                                                                                                                                if (!e)
                                                                                                                                                {
                                                                                                                                                    b = this.Parent.Model.Value62;
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value63);
                                                                                                                                                    if (!e)
                                                                                                                                                    {
                                                                                                                                                        b = this.Parent.Model.Value63;
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value86);
                                                                                                                                                        if (!e)
                                                                                                                                                        {
                                                                                                                                                            b = this.Parent.Model.Value86;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value87);
                                                                                                                                                            if (!e)
                                                                                                                                                            {
                                                                                                                                                                b = this.Parent.Model.Value87;
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value89);
                                                                                                                                                                if (!e)
                                                                                                                                                                {
                                                                                                                                                                    b = this.Parent.Model.Value89;
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value91);
                                                                                                                                                                    if (!e)
                                                                                                                                                                    {
                                                                                                                                                                        b = this.Parent.Model.Value91;
                                                                                                                                                                    }
                                                                                                                                                                    else
                                                                                                                                                                    {
                                                                                                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value92);
                                                                                                                                                                        if (!e)
                                                                                                                                                                        {
                                                                                                                                                                            b = this.Parent.Model.Value92;
                                                                                                                                                                        }
                                                                                                                                                                        else
                                                                                                                                                                        {
                                                                                                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value95);
                                                                                                                                                                            if (!e)
                                                                                                                                                                            {
                                                                                                                                                                                b = this.Parent.Model.Value95;
                                                                                                                                                                            }
                                                                                                                                                                            else
                                                                                                                                                                            {
                                                                                                                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value30);
                                                                                                                                                                                if (!e)
                                                                                                                                                                                {
                                                                                                                                                                                    b = this.Parent.Model.Value30;
                                                                                                                                                                                }
                                                                                                                                                                                else
                                                                                                                                                                                {
                                                                                                                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value31);
                                                                                                                                                                                    if (!e)
                                                                                                                                                                                    {
                                                                                                                                                                                        b = this.Parent.Model.Value31;
                                                                                                                                                                                    }
                                                                                                                                                                                    else
                                                                                                                                                                                    {
                                                                                                                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value151);
                                                                                                                                                                                        if (!e)
                                                                                                                                                                                        {
                                                                                                                                                                                            // Value151 through Value158 form one consecutive run
                                                                                                                                                                                            // of eight tests. Together with the two after them,
                                                                                                                                                                                            // they are the last branches reached before the
                                                                                                                                                                                            // fallback.
                                                                                                                                                                                            b = this.Parent.Model.Value151;
                                                                                                                                                                                        }
                                                                                                                                                                                        else
                                                                                                                                                                                        {
                                                                                                                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value152);
                                                                                                                                                                                            if (!e)
                                                                                                                                                                                            {
                                                                                                                                                                                                b = this.Parent.Model.Value152;
                                                                                                                                                                                            }
                                                                                                                                                                                            else
                                                                                                                                                                                            {
                                                                                                                                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value153);
                                                                                                                                                                                                if (!e)
                                                                                                                                                                                                {
                                                                                                                                                                                                    b = this.Parent.Model.Value153;
                                                                                                                                                                                                }
                                                                                                                                                                                                else
                                                                                                                                                                                                {
                                                                                                                                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value154);
                                                                                                                                                                                                    if (!e)
                                                                                                                                                                                                    {
                                                                                                                                                                                                        b = this.Parent.Model.Value154;
                                                                                                                                                                                                    }
                                                                                                                                                                                                    else
                                                                                                                                                                                                    {
                                                                                                                                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value155);
                                                                                                                                                                                                        if (!e)
                                                                                                                                                                                                        {
                                                                                                                                                                                                            b = this.Parent.Model.Value155;
                                                                                                                                                                                                        }
                                                                                                                                                                                                        else
                                                                                                                                                                                                        {
                                                                                                                                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value156);
                                                                                                                                                                                                            if (!e)
                                                                                                                                                                                                            {
                                                                                                                                                                                                                b = this.Parent.Model.Value156;
                                                                                                                                                                                                            }
                                                                                                                                                                                                            else
                                                                                                                                                                                                            {
                                                                                                                                                                                                                e = !(a == App.Tree.ItemKind.ClipDirection.Value157);
                                                                                                                                                                                                                if (!e)
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    b = this.Parent.Model.Value157;
                                                                                                                                                                                                                }
                                                                                                                                                                                                                else
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    e = !(a == App.Tree.ItemKind.ClipDirection.Value158);
                                                                                                                                                                                                                    if (!e)
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        b = this.Parent.Model.Value158;
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                    else
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        e = !(a == App.Tree.ItemKind.ClipDirection.Value202);
                                                                                                                                                                                                                        if (!e)
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            // Value202 and Value203 are the final two tests. A
                                                                                                                                                                                                                            // new member must be tested before the closing else:
                                                                                                                                                                                                                            // without a test of its own it always falls through
                                                                                                                                                                                                                            // to 0.0.
                                                                                                                                                                                                                            b = this.Parent.Model.Value202;
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                        else
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            e = !(a == App.Tree.ItemKind.ClipDirection.Value203);
                                                                                                                                                                                                                            if (!e)
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                // This is the 53rd and last test, so reaching its
                                                                                                                                                                                                                                // branch costs 52 failed comparisons, the worst case
                                                                                                                                                                                                                                // for a matched member.
                                                                                                                                                                                                                                b = this.Parent.Model.Value203;
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                            else
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                // Fallback for anything not tested above. This
                                                                                                                                                                                                                                // includes members tested only by GetTimeComponent
                                                                                                                                                                                                                                // or GetText, unless one of them shares a value with
                                                                                                                                                                                                                                // a member here. It returns 0.0 rather than
                                                                                                                                                                                                                                // throwing, so callers that need to detect an
                                                                                                                                                                                                                                // unsupported member cannot rely on an exception.
                                                                                                                                                                                                                                b = 0.0;
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                }
                                                                                                                                                                                                            }
                                                                                                                                                                                                        }
                                                                                                                                                                                                    }
                                                                                                                                                                                                }
                                                                                                                                                                                            }
                                                                                                                                                                                        }
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return b;
        }
        /// <summary>
        /// Returns one component of the host's own exit or entrance duration as an int, never a
        /// total. For 1 min 2.5 s, ExitSeconds gives 2 and ExitMilliseconds gives 500, while
        /// GetTotalSeconds with ExitTotalSeconds gives 62.5. Minutes and hours are dropped, so a
        /// duration rebuilt from these two values alone loses anything of 60 s or more. Unmatched
        /// members yield 0.
        /// </summary>
        public int GetTimeComponent(App.Tree.ItemKind.ClipDirection a)
        {
            int b;
            // Same negated-test pattern as GetTotalSeconds: e is false only when a equals the
            // member being tested.
            bool e = !(a == App.Tree.ItemKind.ClipDirection.ExitSeconds);
            if (!e)
            {
                // This reads this.RenderState, whereas GetTotalSeconds reads
                // this.Parent.RenderState; this code does not show whether the two are the same
                // object. Seconds is the whole-seconds component: 75.3 s is 1 min 15.3 s, so this
                // yields 15.
                b = this.RenderState.ExitDuration.Seconds;
            }
            else
            {
                e = !(a == App.Tree.ItemKind.ClipDirection.ExitMilliseconds);
                if (!e)
                {
                    // Milliseconds is the sub-second component in 0–999, so 75.3 s yields 300.
                    // Ticks below one millisecond are dropped rather than rounded, so 0.0009 s
                    // yields 0.
                    b = this.RenderState.ExitDuration.Milliseconds;
                }
                else
                {
                    e = !(a == App.Tree.ItemKind.ClipDirection.EntranceSeconds);
                    if (!e)
                    {
                        // TimeSpan components carry the sign of the whole value, so a negative
                        // entrance duration of −1.5 s yields −1 here and −500 from the
                        // milliseconds branch.
                        b = this.RenderState.EntranceDuration.Seconds;
                    }
                    else
                    {
                        e = !(a == App.Tree.ItemKind.ClipDirection.EntranceMilliseconds);
                        if (!e)
                        {
                            // Seconds and milliseconds come back as separate ints, so 2 s 5 ms
                            // arrives as 2 and 5. A caller showing "2.005" must pad the
                            // milliseconds to three digits itself.
                            b = this.RenderState.EntranceDuration.Milliseconds;
                        }
                        else
                        {
                            // Any other member yields 0, including the total-seconds members that
                            // GetTotalSeconds handles, unless one shares a value with a member
                            // tested above. A zero duration also yields 0, so the two cases look
                            // the same to the caller.
                            b = 0;
                        }
                    }
                }
            }
            return b;
        }
        /// <summary>
        /// Returns resolved text for a. Each match reads a property of Parent.Model and passes it
        /// through a resolver, never returning the model value raw. The first seven members use
        /// SettingsLookup.PropertyPaths.LookupKeyField, and the last two use this host's
        /// ResolveKeyName. Any member not tested here returns null, so callers must handle a null
        /// result.
        /// </summary>
        public string GetText(App.Tree.ItemKind.ClipDirection a)
        {
            string b;
            // Same negated-test pattern as the other methods: the first member equal to a decides
            // both the model property and the resolver used.
            bool e = !(a == App.Tree.ItemKind.ClipDirection.Text17);
            if (!e)
            {
                // Whatever LookupKeyField returns becomes the result unchanged. How a null or
                // unknown model value is treated is decided by that resolver, not here.
                b = SettingsLookup.PropertyPaths.LookupKeyField(this.Parent.Model.Text17);
            }
            else
            {
                e = !(a == App.Tree.ItemKind.ClipDirection.Text11);
                if (!e)
                {
                    // The first seven members share LookupKeyField, so a change to that resolver
                    // alters the text returned for all seven at once.
                    b = SettingsLookup.PropertyPaths.LookupKeyField(this.Parent.Model.Text11);
                }
                else
                {
                    e = !(a == App.Tree.ItemKind.ClipDirection.Text24);
                    if (!e)
                    {
                        b = SettingsLookup.PropertyPaths.LookupKeyField(this.Parent.Model.Text24);
                    }
                    else
                    {
                        e = !(a == App.Tree.ItemKind.ClipDirection.Text52);
                        if (!e)
                        {
                            b = SettingsLookup.PropertyPaths.LookupKeyField(this.Parent.Model.Text52);
                        }
                        else
                        {
                            e = !(a == App.Tree.ItemKind.ClipDirection.Text48);
                            if (!e)
                            {
                                b = SettingsLookup.PropertyPaths.LookupKeyField(this.Parent.Model.Text48);
                            }
                            else
                            {
                                e = !(a == App.Tree.ItemKind.ClipDirection.Text80);
                                if (!e)
                                {
                                    b = SettingsLookup.PropertyPaths.LookupKeyField(this.Parent.Model.Text80);
                                }
                                else
                                {
                                    e = !(a == App.Tree.ItemKind.ClipDirection.Text76);
                                    if (!e)
                                    {
                                        // Last member resolved through LookupKeyField; the two
                                        // tests below switch to the host's own resolver.
                                        b = SettingsLookup.PropertyPaths.LookupKeyField(this.Parent.Model.Text76);
                                    }
                                    else
                                    {
                                        e = !(a == App.Tree.ItemKind.ClipDirection.Text200);
                                        if (!e)
                                        {
                                            // Text200 goes through ResolveKeyName instead of
                                            // LookupKeyField. Moving a member between the two
                                            // groups changes which resolver its model value passes
                                            // through, and the two can return different text for
                                            // the same input.
                                            b = this.ResolveKeyName(this.Parent.Model.Text200);
                                        }
                                        else
                                        {
                                            e = !(a == App.Tree.ItemKind.ClipDirection.Text201);
                                            if (!e)
                                            {
                                                // Pairs with Text200 and uses the same
                                                // ResolveKeyName resolver.
                                                b = this.ResolveKeyName(this.Parent.Model.Text201);
                                            }
                                            else
                                            {
                                                // null, not an empty string, marks an unmatched
                                                // member. Concatenating the result treats null as
                                                // empty text, but reading its Length or calling a
                                                // method on it throws NullReferenceException.
                                                b = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return b;
        }
        /// <summary>
        /// Returns what this.Element yields for any dependency property. When a is
        /// UIElement.VisibilityProperty, the branch assigns this.Element again, so a match and a
        /// non-match give the same result, and a null Element comes back as null either way. The
        /// return type is object, so callers must cast the result to the type they expect.
        /// </summary>
        public object ResolveVisibility(DependencyProperty a)
        {
            // b starts as the Element, which is already the final result for every property other
            // than Visibility.
            object b = this.Element;
            object e;
            // n is false only when a is the Visibility identifier. A null a compares unequal and
            // leaves the initial value in place.
            bool n = !(a == UIElement.VisibilityProperty);
            if (!n)
            {
                // Matching branch: the result is read from this.Element again at this point.
                b = this.Element;
            }
            // e only carries b to the single return below.
            e = b;
            return e;
        }
    }
}

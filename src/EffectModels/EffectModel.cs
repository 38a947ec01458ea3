using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace EffectModels
{
    /// <summary>
    /// Settings of one effect kind. The settings panel writes the fields below under their
    /// setting numbers (Color1-3, Flag1-7, Text1-2, Choice1-8, Count1-6, Value1-43, see
    /// EffectHostBase.ApplySetting); the readers reach the same fields under the names further
    /// down.
    /// </summary>
    internal class EffectModel
    {
        /// <summary>
        /// These strings, and the int, bool and double groups below, are plain fields. A new model
        /// starts with nulls, zeros and false, and nothing checks a range when a value is written.
        /// </summary>
        public string NfSxJhrPa;
        public string uJqs2BcjC;
        public string NZ1ccun2f;
        public string pa2bAM8QL;
        public string Q7SDt5Uct;
        public string GiQK26DTN;
        public string rHh3wfxHJp;
        public string lV5pRW9rP;
        /// <summary>
        /// Color is a value type, so Clone gives the copy its own colours, and changing one on the
        /// copy leaves the original alone.
        /// </summary>
        public Color ThemeColor1;
        public Color ThemeColor2;
        public Color ThemeColor3;
        public int bhi;
        public int bhh;
        public int BDQkapENb;
        public int FFFICOeQX;
        public int fQLvkXFp3;
        public int o2A2PSwAW;
        /// <summary>
        /// KeyFlag6 and KeyFlag7 are also read as HasBackgroundLayer and HasForegroundLayer, and
        /// each pair of names shares one field.
        /// </summary>
        public bool KeyFlag1;
        public bool KeyFlag2;
        public bool KeyFlag3;
        public bool KeyFlag4;
        public bool KeyFlag5;
        public bool KeyFlag6;
        public bool KeyFlag7;
        public string kv13cgCbwY;
        public string ahv3x0xKhV;
        public double VHZt1XHjj;
        public double BVWzhiuss;
        public double DAMZIR7UN;
        public double CJ3O5ZIZ9;
        public double VvrHGfBnY;
        public double i0R8HtknT;
        public double afZNPQZDx;
        public double tbdFiqJgj;
        public double UcWqAii7q;
        public double Property10;
        public double lBaajdASY;
        public double Value12;
        public double Value13;
        public double Value14;
        public double thw9ZhYP2;
        public double Bo8GFlubB;
        public double wcoLYZJR5;
        public double Zhs7rZBvI;
        public double Value19;
        public double Value20;
        public double Value21;
        public double Value22;
        public double Property23;
        public double bhj;
        public double Value25;
        public double IL63WIMATH;
        public double Value27;
        public double Property28;
        public double Property29;
        public double Value30;
        public double Value31;
        public double M0OiPeqaX;
        public double DeTeY3P9u;
        public double Property34;
        public double ur63rCbqI9;
        public double DdW37CcwIY;
        public double s4T354Lm5y;
        public double kfb3KjIxAu;
        public double lrk3B6JL5D;
        public double pYt3aEB0Tt;
        public double SBB3oeT0CF;
        public double bhm;
        public double Value43;

        /// <summary>
        /// HasBounds is kept apart from Bounds because a default Rect is 0,0,0,0, not Rect.Empty.
        /// An unset Bounds therefore looks like a real rectangle of zero size.
        /// </summary>
        public Rect Bounds;
        public bool HasBounds;
        public Size PageSize;
        /// <summary>
        /// Starts as an empty list, so it is not null on a new model. Clone copies this list and
        /// throws if it has been set to null.
        /// </summary>
        public List<Disposables.ItemGroup> Groups = new List<Disposables.ItemGroup>();
        public int k9wWNIC0n;

        // Read names of the values written above.
        public bool HasBackgroundLayer { get { return KeyFlag6; } set { KeyFlag6 = value; } }
        public bool HasForegroundLayer { get { return KeyFlag7; } set { KeyFlag7 = value; } }

        /// <summary>
        /// Value26 stores nothing itself: it reads and writes IL63WIMATH. Property26 in turn goes
        /// through Value26, so all three names are one setting.
        /// </summary>
        public double Value26 { get { return IL63WIMATH; } set { IL63WIMATH = value; } }
        /// <summary>
        /// Value44 to Value203 and the Text fields after them are separate storage, reached again
        /// under the export names below.
        /// </summary>
        public double Value44;
        public double Value46;
        public double Value47;
        public double Value49;
        public double Value50;
        public double Value51;
        public double Value53;
        public double Value54;
        public double Value55;
        public double Value56;
        public double Value60;
        public double Value61;
        public double Value62;
        public double Value63;
        public double Value84;
        public double Value85;
        public double Value86;
        public double Value87;
        public double Value88;
        public double Value89;
        public double Value90;
        public double Value91;
        public double Value92;
        public double Value93;
        public double Value94;
        public double Value95;
        public double Value151;
        public double Value152;
        public double Value153;
        public double Value154;
        public double Value155;
        public double Value156;
        public double Value157;
        public double Value158;
        public double Value202;
        public double Value203;

        public string Text11;
        public string Text17;
        public string Text24;
        public string Text48;
        public string Text52;
        public string Text76;
        public string Text80;
        public string Text200;
        public string Text201;

        // The same settings under the names the project export writes them with.
        public string Property11 { get { return Text11; } set { Text11 = value; } }
        public double Property12 { get { return Value12; } set { Value12 = value; } }
        public double Property13 { get { return Value13; } set { Value13 = value; } }
        public double Property14 { get { return Value14; } set { Value14 = value; } }
        public string Property17 { get { return Text17; } set { Text17 = value; } }
        public double Property19 { get { return Value19; } set { Value19 = value; } }
        public double Property20 { get { return Value20; } set { Value20 = value; } }
        public double Property21 { get { return Value21; } set { Value21 = value; } }
        public double Property22 { get { return Value22; } set { Value22 = value; } }
        public string Property24 { get { return Text24; } set { Text24 = value; } }
        public double Property25 { get { return Value25; } set { Value25 = value; } }
        public double Property26 { get { return Value26; } set { Value26 = value; } }
        public double Property27 { get { return Value27; } set { Value27 = value; } }
        public double Property30 { get { return Value30; } set { Value30 = value; } }
        public double Property31 { get { return Value31; } set { Value31 = value; } }
        public double Property43 { get { return Value43; } set { Value43 = value; } }
        public double Property44 { get { return Value44; } set { Value44 = value; } }
        /// <summary>
        /// Property45 is a field of its own with no Text or Value twin.
        /// </summary>
        public string Property45;
        public double Property46 { get { return Value46; } set { Value46 = value; } }
        public double Property47 { get { return Value47; } set { Value47 = value; } }
        public double Property49 { get { return Value49; } set { Value49 = value; } }
        public double Property50 { get { return Value50; } set { Value50 = value; } }
        public double Property51 { get { return Value51; } set { Value51 = value; } }
        public string Property52 { get { return Text52; } set { Text52 = value; } }
        public double Property53 { get { return Value53; } set { Value53 = value; } }
        public double Property54 { get { return Value54; } set { Value54 = value; } }
        public double Property55 { get { return Value55; } set { Value55 = value; } }
        public double Property56 { get { return Value56; } set { Value56 = value; } }
        public double Property60 { get { return Value60; } set { Value60 = value; } }
        public double Property61 { get { return Value61; } set { Value61 = value; } }
        public double Property62 { get { return Value62; } set { Value62 = value; } }
        public double Property63 { get { return Value63; } set { Value63 = value; } }
        public string Property76 { get { return Text76; } set { Text76 = value; } }
        /// <summary>
        /// Property80 to Property82 are doubles with storage of their own and are tied to no other
        /// field.
        /// </summary>
        public double Property80;
        public double Property81;
        public double Property82;
        public double Property84 { get { return Value84; } set { Value84 = value; } }
        public double Property85 { get { return Value85; } set { Value85 = value; } }
        public double Property86 { get { return Value86; } set { Value86 = value; } }
        public double Property87 { get { return Value87; } set { Value87 = value; } }
        public double Property88 { get { return Value88; } set { Value88 = value; } }
        public double Property89 { get { return Value89; } set { Value89 = value; } }
        public double Property90 { get { return Value90; } set { Value90 = value; } }
        public double Property91 { get { return Value91; } set { Value91 = value; } }
        public double Property92 { get { return Value92; } set { Value92 = value; } }
        public double Property93 { get { return Value93; } set { Value93 = value; } }
        public double Property94 { get { return Value94; } set { Value94 = value; } }
        public double Property95 { get { return Value95; } set { Value95 = value; } }
        /// <summary>
        /// Property109 to Property111 are separate fields with no second name.
        /// </summary>
        public double Property109;
        public double Property110;
        public double Property111;
        /// <summary>
        /// Property130 is a separate field with no second name.
        /// </summary>
        public double Property130;
        public double Property151 { get { return Value151; } set { Value151 = value; } }
        public double Property152 { get { return Value152; } set { Value152 = value; } }
        public double Property153 { get { return Value153; } set { Value153 = value; } }
        public double Property154 { get { return Value154; } set { Value154 = value; } }
        public double Property155 { get { return Value155; } set { Value155 = value; } }
        public double Property156 { get { return Value156; } set { Value156 = value; } }
        public double Property157 { get { return Value157; } set { Value157 = value; } }
        public double Property158 { get { return Value158; } set { Value158 = value; } }
        /// <summary>
        /// Property198 and Property199 are separate fields. Their Text and Mode variants are stored
        /// in Property200 to Property203.
        /// </summary>
        public double Property198;
        public double Property199;
        public string Property200 { get { return Text200; } set { Text200 = value; } }
        public string Property201 { get { return Text201; } set { Text201 = value; } }
        public double Property202 { get { return Value202; } set { Value202 = value; } }
        public double Property203 { get { return Value203; } set { Value203 = value; } }
        /// <summary>
        /// Ellipsis is a plain field with no second name.
        /// </summary>
        public string Ellipsis;

        /// <summary>
        /// A copy with its own list of groups; the groups themselves are shared.
        /// </summary>
        public EffectModel Clone()
        {
            // MemberwiseClone copies every field as it is. Numbers, colours, Rect and Size are
            // duplicated, while strings and the Groups reference are shared.
            EffectModel copy = (EffectModel)MemberwiseClone();
            // Without this line the copy and the original would share one list, and adding or
            // removing a group on either would change both.
            copy.Groups = new List<Disposables.ItemGroup>(Groups);
            return copy;
        }
    }
}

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
        public string NfSxJhrPa;
        public string uJqs2BcjC;
        public string NZ1ccun2f;
        public string pa2bAM8QL;
        public string Q7SDt5Uct;
        public string GiQK26DTN;
        public string rHh3wfxHJp;
        public string lV5pRW9rP;
        public Color QmqnnWEb7;
        public Color MaPEjNva9;
        public Color USMS8FpDk;
        public int bhi;
        public int bhh;
        public int BDQkapENb;
        public int FFFICOeQX;
        public int fQLvkXFp3;
        public int o2A2PSwAW;
        public bool CMn3vMFNix;
        public bool P7Hfljb5i;
        public bool VtLjyhLyL;
        public bool vB1r79bLO;
        public bool CmyTDvsnG;
        public bool BUD3pqM0Rq;
        public bool tH03LhYm4p;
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
        public double bhf;
        public double lBaajdASY;
        public double sLl1s0cAE;
        public double kn8M1BVAL;
        public double bhe;
        public double thw9ZhYP2;
        public double Bo8GFlubB;
        public double wcoLYZJR5;
        public double Zhs7rZBvI;
        public double drs5y3v0Z;
        public double HgEVRsG27;
        public double dK932F4cID;
        public double LI73A0XmTV;
        public double IY63IDH0Vd;
        public double bhj;
        public double bm03CEm74h;
        public double IL63WIMATH;
        public double bhg;
        public double VFDQs8diG;
        public double hQqu6OU9t;
        public double QON36cPBap;
        public double IV13lfPDRM;
        public double M0OiPeqaX;
        public double DeTeY3P9u;
        public double bhl;
        public double ur63rCbqI9;
        public double DdW37CcwIY;
        public double s4T354Lm5y;
        public double kfb3KjIxAu;
        public double lrk3B6JL5D;
        public double pYt3aEB0Tt;
        public double SBB3oeT0CF;
        public double bhm;
        public double oux31VYTJ5;

        public Rect Bounds;
        public bool HasBounds;
        public Size PageSize;
        public List<Disposables.ItemGroup> Groups = new List<Disposables.ItemGroup>();
        public int k9wWNIC0n;

        // Read names of the values written above.
        public Color ThemeColor1 { get { return QmqnnWEb7; } set { QmqnnWEb7 = value; } }
        public Color ThemeColor2 { get { return MaPEjNva9; } set { MaPEjNva9 = value; } }
        public Color ThemeColor3 { get { return USMS8FpDk; } set { USMS8FpDk = value; } }
        public bool KeyFlag1 { get { return CMn3vMFNix; } set { CMn3vMFNix = value; } }
        public bool KeyFlag2 { get { return P7Hfljb5i; } set { P7Hfljb5i = value; } }
        public bool KeyFlag3 { get { return VtLjyhLyL; } set { VtLjyhLyL = value; } }
        public bool KeyFlag4 { get { return vB1r79bLO; } set { vB1r79bLO = value; } }
        public bool KeyFlag5 { get { return CmyTDvsnG; } set { CmyTDvsnG = value; } }
        public bool KeyFlag6 { get { return BUD3pqM0Rq; } set { BUD3pqM0Rq = value; } }
        public bool KeyFlag7 { get { return tH03LhYm4p; } set { tH03LhYm4p = value; } }
        public bool HasBackgroundLayer { get { return BUD3pqM0Rq; } set { BUD3pqM0Rq = value; } }
        public bool HasForegroundLayer { get { return tH03LhYm4p; } set { tH03LhYm4p = value; } }

        public double Value12 { get { return sLl1s0cAE; } set { sLl1s0cAE = value; } }
        public double Value13 { get { return kn8M1BVAL; } set { kn8M1BVAL = value; } }
        public double Value14 { get { return bhe; } set { bhe = value; } }
        public double Value19 { get { return drs5y3v0Z; } set { drs5y3v0Z = value; } }
        public double Value20 { get { return HgEVRsG27; } set { HgEVRsG27 = value; } }
        public double Value21 { get { return dK932F4cID; } set { dK932F4cID = value; } }
        public double Value22 { get { return LI73A0XmTV; } set { LI73A0XmTV = value; } }
        public double Value25 { get { return bm03CEm74h; } set { bm03CEm74h = value; } }
        public double Value26 { get { return IL63WIMATH; } set { IL63WIMATH = value; } }
        public double Value27 { get { return bhg; } set { bhg = value; } }
        public double Value30 { get { return QON36cPBap; } set { QON36cPBap = value; } }
        public double Value31 { get { return IV13lfPDRM; } set { IV13lfPDRM = value; } }
        public double Value43 { get { return oux31VYTJ5; } set { oux31VYTJ5 = value; } }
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
        public double Property10 { get { return bhf; } set { bhf = value; } }
        public string Property11 { get { return Text11; } set { Text11 = value; } }
        public double Property12 { get { return Value12; } set { Value12 = value; } }
        public double Property13 { get { return Value13; } set { Value13 = value; } }
        public double Property14 { get { return Value14; } set { Value14 = value; } }
        public string Property17 { get { return Text17; } set { Text17 = value; } }
        public double Property19 { get { return Value19; } set { Value19 = value; } }
        public double Property20 { get { return Value20; } set { Value20 = value; } }
        public double Property21 { get { return Value21; } set { Value21 = value; } }
        public double Property22 { get { return Value22; } set { Value22 = value; } }
        public double Property23 { get { return IY63IDH0Vd; } set { IY63IDH0Vd = value; } }
        public string Property24 { get { return Text24; } set { Text24 = value; } }
        public double Property25 { get { return Value25; } set { Value25 = value; } }
        public double Property26 { get { return Value26; } set { Value26 = value; } }
        public double Property27 { get { return Value27; } set { Value27 = value; } }
        public double Property28 { get { return VFDQs8diG; } set { VFDQs8diG = value; } }
        public double Property29 { get { return hQqu6OU9t; } set { hQqu6OU9t = value; } }
        public double Property30 { get { return Value30; } set { Value30 = value; } }
        public double Property31 { get { return Value31; } set { Value31 = value; } }
        public double Property34 { get { return bhl; } set { bhl = value; } }
        public double Property43 { get { return Value43; } set { Value43 = value; } }
        public double Property44 { get { return Value44; } set { Value44 = value; } }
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
        public double Property109;
        public double Property110;
        public double Property111;
        public double Property130;
        public double Property151 { get { return Value151; } set { Value151 = value; } }
        public double Property152 { get { return Value152; } set { Value152 = value; } }
        public double Property153 { get { return Value153; } set { Value153 = value; } }
        public double Property154 { get { return Value154; } set { Value154 = value; } }
        public double Property155 { get { return Value155; } set { Value155 = value; } }
        public double Property156 { get { return Value156; } set { Value156 = value; } }
        public double Property157 { get { return Value157; } set { Value157 = value; } }
        public double Property158 { get { return Value158; } set { Value158 = value; } }
        public double Property198;
        public double Property199;
        public string Property200 { get { return Text200; } set { Text200 = value; } }
        public string Property201 { get { return Text201; } set { Text201 = value; } }
        public double Property202 { get { return Value202; } set { Value202 = value; } }
        public double Property203 { get { return Value203; } set { Value203 = value; } }
        public string Ellipsis;

        /// <summary>
        /// A copy with its own list of groups; the groups themselves are shared.
        /// </summary>
        public EffectModel Clone()
        {
            EffectModel copy = (EffectModel)MemberwiseClone();
            copy.Groups = new List<Disposables.ItemGroup>(Groups);
            return copy;
        }
    }
}

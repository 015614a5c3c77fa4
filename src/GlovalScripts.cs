/*
 * Static flags and level number that components read and write. Being static, they keep their
 * values across scene rebuilds unless code resets them; only soundBool starts true.
 */
using UnityEngine;

public class GlovalScripts
{
    public static int Gv_LevelNum;
    public static bool timebombflag;
    public static bool inShowFlag;
    public static bool weelOpenflag;
    public static bool autoFalg;
    public static bool changGGFlag;
    public static bool weapOkLocked;
    public static bool focusShowflag;
    public static bool Levelsuccesflag;
    public static bool LanddingSuccesFlag;
    public static bool landdingfindFlag;
    public static bool soundBool = true;
}

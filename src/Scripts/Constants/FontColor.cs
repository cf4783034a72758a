/*
 * Shared text color tags, each a hex RGB code inside square brackets.
 */
namespace Creatures
{
    public static class FontColor
    {
        public static string bodyBase = "[ffffff]";
        public static string weekBase = "[88694d]";

        public static string upgradeResult = "[ff7700]";


    }
}

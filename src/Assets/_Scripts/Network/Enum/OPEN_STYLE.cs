namespace Creatures
{
    public enum OPEN_STYLE
    {
        NONE,
        FADEIN,         //투명도 1에서 올라옵니다.
        PUNCHSCALE      //1.2에서 1.0을 500으로 감소합니다.
    }
}

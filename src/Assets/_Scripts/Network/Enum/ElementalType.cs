/*
 * Creature elements are numbered 1 (Fire) to 6 (Neutral); None is 0 and Count is 7.
 */
namespace Creatures
{
    /// <summary>
    //요소.
    /// @brief 
    /// </summary>
    public enum ElementalType
    {
        None = 0,
        
        Fire,       //1
        Water,      //2
        Forest,     //3
        Light,      //4
        Dark,       //5
        Neutral,    //6
        
        Count,
    }
}

namespace Creatures
{
    /// <summary>
    /// OFF, ON
    /// @brief 
    /// </summary>
    public enum GameOptionState
    {
        OFF,        //< 0
        ON,         //< 1
    }
}

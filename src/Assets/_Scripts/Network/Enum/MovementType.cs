namespace Creatures
{
    /// <summary>
    /// Left -> Right -> Up -> Down
    /// @brief 
    /// </summary>
    public enum MovementType
    {
        Left = 1,       //1
        Right,          //2
        Up,             //3
        Down,           //4
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// These numbers equal the android.view.Gravity constants used for popup placement. Renumbering
    /// them breaks that mapping.
    /// </summary>
    public enum Gravity
    {
        BOTTOM = 80,// Value of android.view.Gravity has the same value
        TOP = 48,// Value of android.view.Gravity has the same value
        LEFT = 3,// Value of android.view.Gravity has the same value
        RIGHT = 5,// Value of android.view.Gravity has the same value
        CENTER_HORIZONTAL = 1,// Value of android.view.Gravity has the same value
    }
}

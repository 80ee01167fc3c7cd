public class AlertStateFactory
{
    private static AlertStateFactory inst_;
    public static AlertStateFactory Instance
    {
        get
        {
            if (inst_ == null) inst_ = new AlertStateFactory();
            return inst_;
        }
    }
    /// <summary>
    /// One slot per AlertStateType value, sized by its SIZE entry.
    /// </summary>
    private AlertState[] alertStates_ = new AlertState[(int)AlertStateType.SIZE];
    private AlertStateFactory() { }
}

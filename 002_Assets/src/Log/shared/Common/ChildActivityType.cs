public enum ChildActivityType
{
    kType_Sign = 6,    // the sign-in activity's id (ActivityDataManager.Act_Sign)
}

public enum ChildActivityType
{
    kType_Sign,
}

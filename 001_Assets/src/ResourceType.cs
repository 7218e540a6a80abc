// The resource (currency) types of costs and gains, as the configs number them.
public enum ResourceType
{
    RMB = 1,
    Diamond = 3,
    Gold = 4,
    Honor = 5,
    Power = 10,

    Resource_Diamond = Diamond,
    Resource_Gold = Gold,
    kHonor = Honor,
}

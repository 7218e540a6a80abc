// The attribute ids of resource rewards (an ATTR reward's id).
public enum ResourceAttr
{
    EResourceAttrType_Copper = 4,
}

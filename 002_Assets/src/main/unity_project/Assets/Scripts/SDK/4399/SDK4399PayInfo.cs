/*
 * Payment request fields for the SDK4399 path, extending SDKPayInfo.
 */
using UnityEngine;

public class SDK4399PayInfo : SDKPayInfo
{
    public string money;
    public string productName;
    public bool supportExcess;
    public bool hasSubject;
}

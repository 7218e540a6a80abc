/*
 * MonoBehaviour whose Start is empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class UIRacing_PVP_SelectType : MonoBehaviour {
    void Start() {

    }
}

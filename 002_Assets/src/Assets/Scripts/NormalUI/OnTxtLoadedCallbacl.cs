/*
 * Defines a void callback that is handed a single Unity TextAsset.
 */
using UnityEngine;

public delegate void OnTxtLoadedCallbacl(TextAsset Target);

/*
 * Animates a waiting slot with dots and a spinning sprite, or hides it. Passing false deactivates
 * the object and each of its parts. Passing true starts two repeating timers through
 * InvokeRepeating, which finds the methods by their string names.
 */
using UnityEngine;

public class UIShowOnlinePlayerInfo_Alpha : MonoBehaviour
{
    public GameObject wheelSprite;
    public UILabel loadingLabel;
    public UILabel playerLabel;
    public GameObject bgSprite;
    public Transform rotationSprite;

    void Start()
    {

    }

    void Update()
    {

    }
    public void ShowPlayerInfo(bool isShow)
    {
        if (!isShow)
        {
            this.gameObject.SetActive(false);
            wheelSprite.SetActive(false);
            loadingLabel.gameObject.SetActive(false);
            playerLabel.gameObject.SetActive(false);
            bgSprite.SetActive(false);
            rotationSprite.gameObject.SetActive(false);
        }
        else
        {
            InvokeRepeating("ShowLoading", 1, 1);
            InvokeRepeating("RotationSprite", 0.1f, 0.1f);
        }
    }

    private void RotationSprite()
    {
        // Turns by -36 degrees every 0.1 seconds, so ten steps make one full turn each second.
        rotationSprite.localEulerAngles = new Vector3(rotationSprite.localEulerAngles.x, rotationSprite.localEulerAngles.y, rotationSprite.localEulerAngles.z - 36);
    }

    private void ShowLoading()
    {
        // Cycles "." to ". ." to ". . ." and back to ".". Any other text, including an empty
        // label, matches no branch and stays unchanged, so the dots never start.
        if (loadingLabel.text == ".")
        {
            loadingLabel.text = ". .";
        }

        else if (loadingLabel.text == ". .")
        {
            loadingLabel.text = ". . .";
        }

        else if (loadingLabel.text == ". . .")
        {
            loadingLabel.text = ".";
        }
    }
}

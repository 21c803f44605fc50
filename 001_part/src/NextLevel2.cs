using System;
using UnityEngine;

[Serializable]
public class NextLevel2 : MonoBehaviour
{
    public int level;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        print(GameObject.FindGameObjectsWithTag("Enemy").Length);
        // Zero tagged enemies loads "Demo 3" and, where the scene holds the ad object, asks it for
        // an ad.
        if (GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
        {
            Application.LoadLevel("Demo 3");
            var admobFullObject = GameObject.Find("AdmobFullScreenObject");
            if (admobFullObject != null)
                admobFullObject.SendMessage("ShowAdmob");
        }
    }

    public virtual void Main()
    {
    }
}

using UnityEngine;
using System.Collections;

public class lightningStorm : MonoBehaviour {

    public GameObject lightning;

    public static lightningStorm instance;

    void Awake(){
        instance = this;
    }

    /// <summary>
    /// Flashes the lightning a few times while the entrance thunder plays, and leaves it off.
    /// </summary>
    public IEnumerator thunderStorm()
    {
        for (int i = 0; i < 3; i++)
        {
            lightning.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            lightning.SetActive(false);
            yield return new WaitForSeconds(0.2f);
        }
    }
}

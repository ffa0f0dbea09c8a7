/*
 * Plays the store product sound through its assigned AudioSource.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioSource storeProductSound;

    public void PlayStoreProduct()
    {
        storeProductSound.Play();
    }
}

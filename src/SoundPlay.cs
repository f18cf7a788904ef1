/*
 * Plays, stops and checks one AudioSource per game event; only the coin sound keeps state between
 * calls.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour {
    public AudioSource runSource, jumpSource, fallSource, landSource, burnSource, hitWallSource, trapSource, slideSource, skillSource, coinSource;

    /// <summary>
    /// Time one second after the latest coin sound.
    /// </summary>
    private float coinTime;
    public void runSound() {
        runSource.Play();
    }
    public void jumpSound() {
        jumpSource.Play();
    }
    public void jumpLandSound() {
        landSource.Play();
    }
    public void deadSound() {
        hitWallSource.Play();
    }
    public void burnSound() {
        burnSource.Play();
    }
    public void coinSound() {
        // Coins within a second of each other raise the pitch by that frame's time, and a longer
        // gap resets it to 1, so three quick coins at 60 fps play near 1.02, 1.03 and 1.05.
        if (coinTime < Time.time) {
            coinSource.pitch = 1f;
        }
        coinTime = Time.time + 1f;
        coinSource.pitch += Time.deltaTime;
        coinSource.Play();
    }
    public void fallSound() {
        fallSource.Play();
    }
    public void slipSound() {
        slideSource.Play();
    }
    public void springSound() {}
    public void windSound() {}

    public void runStop() {
        runSource.Stop();
    }
    public bool isRun() {
        return runSource.isPlaying;
    }
    public bool isJump() {
        return jumpSource.isPlaying;
    }
    public bool isDead() {
        return hitWallSource.isPlaying;
    }
}

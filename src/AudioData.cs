/*
 * Pairs an AudioClip with a start time value.
 */
using UnityEngine;

class AudioData {
    public AudioClip clip;
    public float startTime;
}

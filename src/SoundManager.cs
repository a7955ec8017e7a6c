using UnityEngine;

/// <summary>
/// Plays the player's sounds on its own source, and the enemies' sounds on the source each enemy
/// hands in, with the clip of its EnemyType.
/// </summary>
public class SoundManager : MonoBehaviour
{
    // player source
    public AudioSource _audioSourcePlayer;

    // player clips
    public AudioClip _audioClipPickupObject, _audioClipMapOutIn, _audioClipAttackGunClaw, _audioClipReload, _audioClipSwitchGun, _audioClipDetected;

    // enemy clips, one per EnemyType in enum order
    public AudioClip[] _audioClipsAttackEnemy, _audioClipsHitEnemy, _audioClipsDeathEnemy;

    public void SoundPickupObject() { _audioSourcePlayer.PlayOneShot(_audioClipPickupObject); }

    public void SoundBringMapOutIn() { _audioSourcePlayer.PlayOneShot(_audioClipMapOutIn); }

    public void SoundAttackGunClaw() { _audioSourcePlayer.PlayOneShot(_audioClipAttackGunClaw); }

    public void SoundReload() { _audioSourcePlayer.PlayOneShot(_audioClipReload); }

    public void SoundSwitchGun() { _audioSourcePlayer.PlayOneShot(_audioClipSwitchGun); }

    public void SoundDetected() { _audioSourcePlayer.PlayOneShot(_audioClipDetected); }

    public void SoundAttackEnemy(AudioSource enemySource, EnemyType enemyType) { enemySource.PlayOneShot(_audioClipsAttackEnemy[(int)enemyType]); }

    public void SoundHitEnemy(AudioSource enemySource, EnemyType enemyType) { enemySource.PlayOneShot(_audioClipsHitEnemy[(int)enemyType]); }

    public void SoundDeathEnemy(AudioSource enemySource, EnemyType enemyType) { enemySource.PlayOneShot(_audioClipsDeathEnemy[(int)enemyType]); }
}

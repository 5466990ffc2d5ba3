/*
 * Describes an arena match participant, local or not, to the match code: its weapon, spawn
 * placement, lifebar, damage counter and last killer. Status and shots travel as outgoing calls
 * paired with incoming callbacks, and IsLocal tells apart the player this side controls.
 */
using UnityEngine;

public interface IArenaPlayer
{
	WeaponData CurrentWeapon { get; }

	GameObject GameObject { get; }
	ArenaCharacterMessenger Messenger { get; set; }
	string PublicId { get; set; }

	void OnSpawn();
	void Reset();

	Vector3 SpawnPosition { get; }
	int SpawnIndex { get; }
	void SetSpawnPosition(int index, Vector3 pos, IArenaPlayer[] visibleTargets);

	IArenaPlayer[] CurrVisibleTargets { get; set; }

	ArenaCharacterLifebar LifeBar { get; set; }
	ArenaDamageCounter DamageCounter { get; }

	string Name { get; }

	string FeedColor { get; }

	int GearRating { get; }

	Patent Patent { get; }

	IArenaPlayer LastKiller { get; set; }

	IHealthCharacter HealthCharacter { get; }

	bool IsLocal { get; }

	bool IsWaitingValidate { get; set; }

	/// <summary>
	/// TransmitStatus sends orientation and aim; OnStatusReceived is the incoming counterpart
	/// carrying the same two values.
	/// </summary>
	void TransmitStatus(Quaternion orientation, float aimValue);

	void SendShot(IArenaPlayer target, bool isHeadShot, bool hit, double damage);

	void SendRespawn(bool bought);

	void OnStatusReceived(Quaternion rotation, float aim);

	/// <summary>
	/// Unlike SendShot, the validated callback also carries a shotId alongside target, headshot,
	/// hit and damage.
	/// </summary>
	void OnShotValidated(string shotId, IArenaPlayer target, bool headShot, bool hasHit, double damage);
}

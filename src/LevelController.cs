/*
 * Holds the level's inspector settings (wind, level data, state, player weapon) read-only, and
 * exposes the most recently awakened controller as Instance.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public enum LevelState
    {
        Sniping
    }

    [SerializeField] private float _wind;
    [SerializeField] private LevelData _levelData;
    [SerializeField] private LevelState _state;
    [SerializeField] private WeaponData _playerWeapon;

    public static LevelController Instance { get; private set; }

    public float Wind
    {
        get { return _wind; }
    }

    public LevelData LevelData
    {
        get { return _levelData; }
    }

    public LevelState State
    {
        get { return _state; }
    }

    public WeaponData PlayerWeapon
    {
        get { return _playerWeapon; }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        // Only the current instance clears Instance, so destroying an older controller after a
        // newer one has woken leaves the newer one in place.
        if (Instance == this)
            Instance = null;
    }
}

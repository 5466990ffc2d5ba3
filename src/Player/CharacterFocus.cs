/*
 * Runs a timed slow-motion focus while sniping. FocusStart arms a prefocus delay, then Update
 * eases game time scale and the camera's sensitivity and stability multipliers toward their
 * targets while scaling a mask. When the focus time runs out, an overload resets time, drops
 * stability and blocks refocusing until stability recovers. FocusEnd cancels focus except during
 * an overload.
 */
using UnityEngine;
using Framework;

namespace Player
{
	public class CharacterFocus : MonoBehaviour
	{
		#region Private Variables

		[SerializeField] private float _timeScaleMultiplier;
		[SerializeField] private float _sensivityMultiplier;
		[SerializeField] private float _stabilityMultiplier;
		[SerializeField] private float _focusStartThreshold;
		[SerializeField] private float _transitionSpeed;
		[SerializeField] private float _focusDuration;
		[SerializeField] private float _focusOverloadIntensity;
		[SerializeField] private float _focusOverloadRecoverSpeed;

		[SerializeField] private CameraMovement _cameraMovement;
		[SerializeField] private Transform _focusMask;
		[SerializeField] private float _maskStartSize;
		[SerializeField] private float _maskEndSize;
		[SerializeField] private AnimationCurve _effectCurve;

		[SerializeField] private AudioClipInfo _focusSound;
		[SerializeField] private AudioClipInfo _focusOverloadSound;

		private float _lastTime;
		private float _currentSensivityMultiplier = 1f;
		private float _currentStabilityMultiplier = 1f;

		private float _currentTime;
		private bool _prefocus;
		private bool _focusing;
		private bool _overloading;

		#endregion

		private void Start()
		{
			// When powerups are in use the component removes itself, so none of the focus
			// behaviour runs.
			if (App.UsePowerups)
			{
				Destroy(this);
				return;
			}

			_focusMask.gameObject.SetActive(false);
		}

		public void FocusStart()
		{
			if (LevelController.Instance.State != LevelController.LevelState.Sniping)
				return;

			if (LevelController.Instance.PlayerWeapon == null)
				return;

			if (!LevelController.Instance.PlayerWeapon.Focusable)
				return;

			if (_cameraMovement.IsAiming && !_overloading)
			{
				// Calling again while prefocusing or focusing acts as a toggle and ends the focus.
				if (!_focusing && !_prefocus)
				{
					_prefocus = true;
					Reset();
				}
				else
				{
					FocusEnd();
				}
			}
		}

		public void Reset()
		{
			if (LevelController.Instance.State != LevelController.LevelState.Sniping)
				return;

			// Restarting the real-time clock here keeps the first focusing frame from counting the
			// time spent before focus.
			_lastTime = Time.realtimeSinceStartup;
			
			_currentSensivityMultiplier = 1f;
			_currentStabilityMultiplier = 1f;
			_cameraMovement.SensivityMultiplier = _currentSensivityMultiplier;
			_cameraMovement.StabilityMultiplier = _currentStabilityMultiplier;
			_currentTime = 0f;
			GameTime.TimeScale = 1f;
		}

		public void FocusEnd()
		{
			// An overload cannot be cut short by ending focus.
			if (_overloading)
				return;
			
			_focusMask.gameObject.SetActive(false);
			
			_prefocus = false;
			_focusing = false;
			Reset();
		}

		private void OnApplicationPause(bool pause)
		{
			// Rebasing the clock after a pause keeps the paused span out of the next focusing
			// delta.
			_lastTime = Time.realtimeSinceStartup;
		}

		private void Update()
		{
			if (LevelController.Instance.State != LevelController.LevelState.Sniping)
				return;

			if (_prefocus)
			{
				// Prefocus counts scaled game time, and _currentTime carries over into focusing,
				// so the prefocus delay also counts toward _focusDuration.
				_currentTime += Time.deltaTime;
				if (_currentTime >= _focusStartThreshold)
				{
					_focusing = true;
					_prefocus = false;
					_focusMask.gameObject.SetActive(true);
					_focusMask.localScale = Vector3.one * _maskStartSize;
					GetComponent<AudioSource>().PlayOneShot(_focusSound);
				}
			}

			if (_focusing)
			{
				// Focusing measures unscaled real time so the slowdown it applies does not slow
				// its own progress; the clamp caps a frame at 0.02 s, so at 30 fps (0.033 s per
				// frame) focus advances slower than real time.
				float dt = Time.realtimeSinceStartup - _lastTime;
				dt = Mathf.Clamp(dt, 0f, 0.02f);
				_lastTime = Time.realtimeSinceStartup;

				// Each frame closes the fraction _transitionSpeed * dt of the remaining gap, e.g.
				// speed 5 and dt 0.02 close 10% of it.
				GameTime.TimeScale = Mathf.Lerp(GameTime.TimeScale, _timeScaleMultiplier, _transitionSpeed * dt);
				_currentSensivityMultiplier = Mathf.Lerp(_currentSensivityMultiplier, _sensivityMultiplier, _transitionSpeed * dt);
				_currentStabilityMultiplier = Mathf.Lerp(_currentStabilityMultiplier, _stabilityMultiplier, _transitionSpeed * dt);
				_focusMask.localScale =
					Vector3.one * Mathf.Lerp(_maskStartSize, _maskEndSize, _effectCurve.Evaluate(_currentTime / _focusDuration));

				_currentTime += dt;
				if (_currentTime >= _focusDuration)
				{
					Reset();
					_focusing = false;
					_overloading = true;
					
					_focusMask.gameObject.SetActive(false);
					// Overload sets stability to the reciprocal of the intensity, e.g. intensity 4
					// gives 0.25, which then eases back toward 1.
					_currentStabilityMultiplier = 1f / _focusOverloadIntensity;
					_cameraMovement.FullRandomSpeed();
					GetComponent<AudioSource>().PlayOneShot(_focusOverloadSound);
				}
			}
			else if (_overloading)
			{
				_currentStabilityMultiplier = Mathf.Lerp(_currentStabilityMultiplier, 1f, _focusOverloadRecoverSpeed * Time.deltaTime);
				// Overload ends once stability is within 0.1 of 1, e.g. at 0.9, which lets
				// FocusStart work again.
				if (Mathf.Abs(_currentStabilityMultiplier - 1f) <= 0.1f)
				{
					_overloading = false;
				}
			}

			// Besides Reset, the camera multipliers are only written while focusing or overloading,
			// so after an overload they keep their last value.
			if (_focusing || _overloading)
			{
				_cameraMovement.SensivityMultiplier = _currentSensivityMultiplier;
				_cameraMovement.StabilityMultiplier = _currentStabilityMultiplier;
			}
		}
	}
}

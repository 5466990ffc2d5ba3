/*
 * Slides the object sideways from a stored start position in step with the camera's horizontal
 * angle; Reset makes the current position the new base.
 */
using UnityEngine;
using Framework;

namespace Player
{
    public class CharacterMovement : MonoBehaviour
    {
        #region Editor Variables

        [SerializeField] private float _movementAmplitude;
        [SerializeField] private CameraMovement _cameraMovement;

        #endregion


        #region Core Variables

        private Vector3 _startPosition;

        #endregion


		private void Start()
        {
            _startPosition = this.transform.position;
		}


        public void Reset()
        {
			_startPosition = this.transform.position;
		}


        private void Update()
        {
            // E.g. Angle.x 2 and amplitude 0.5 shift it one unit along the camera's right axis.
            transform.position = _startPosition + _cameraMovement.transform.right * _cameraMovement.Angle.x * _movementAmplitude;
        }


    }
}

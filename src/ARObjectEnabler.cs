/*
 * At Start, sets the serialized object's active state from the interactor. It does nothing if
 * either is missing, so ArInteractor must be assigned before Start.
 */
using UnityEngine;

public class ARObjectEnabler : MonoBehaviour
{
    [SerializeField] private GameObject _gameObject;

    public ARInteractor ArInteractor { private get; set; }

    private void Start()
    {
        if (_gameObject && ArInteractor != null) 
        {
            _gameObject.SetActive(ArInteractor.IsEnabled);
        }
    }
}

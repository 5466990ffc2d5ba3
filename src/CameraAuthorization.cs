/*
 * Asks the user for webcam access in a coroutine and, once the request finishes, raises Authorized
 * or Rejected according to the answer; CheckPermission starts it.
 */
using System;
using System.Collections;
using UnityEngine;

public class CameraAuthorization : MonoBehaviour
{
    public event Action Authorized;
    public event Action Rejected;

    public void CheckPermission()
    {
        StartCoroutine(RequestWebCam());
    }

    private IEnumerator RequestWebCam()
    {
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);

        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
            Authorized?.Invoke();
        else
            Rejected?.Invoke();
    }
}

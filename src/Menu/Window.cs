/*
 * A menu window component with no members of its own.
 */
using UnityEngine;

namespace Menu
{
    public class Window : MonoBehaviour
    {
    }
}

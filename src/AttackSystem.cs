/*
 * Empty Unity component with no fields, methods or behavior.
 */
using UnityEngine;

public class AttackSystem : MonoBehaviour
{
}

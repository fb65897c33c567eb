using UnityEngine;

/// <summary>
/// Marks a child of a character's head gear as a fixed attachment point. CharacterVariation keeps
/// the children that carry it when it removes the old props (hair, beard, cap) before adding new
/// ones.
/// </summary>
public class AttachmentPoint : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Hit points of a target: they start at _MaxHealth and each hit takes some away, down to 0.
/// </summary>
public class Health : MonoBehaviour
{
    public int _MaxHealth = 100;

    private int mCurrentHealth;

    public int pCurrentHealth
    {
        get { return mCurrentHealth; }
    }

    void Awake()
    {
        mCurrentHealth = _MaxHealth;
    }

    public void TakeDamage(int aDamage)
    {
        mCurrentHealth = Mathf.Max(0, mCurrentHealth - aDamage);
    }
}

using UnityEngine;

/// <summary>
/// A platform on which the marked player performs the ritual; reports players stepping on and off.
/// </summary>
public class RitualPlatform : MonoBehaviour
{
    [SerializeField]
    private GameObject highlight;

    public void SetAsNextRitualPlatform()
    {
        this.highlight.SetActive(true);
    }

    public void UnsetAsNextRitualPlatform()
    {
        this.highlight.SetActive(false);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Player(Clone)")
        {
            Ritual.EnvironmentController.PlayerEnteredRitualPlatform(col.gameObject.GetComponent<Player>(), this);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == "Player(Clone)")
        {
            Ritual.EnvironmentController.PlayerExitedRitualPlatform(col.gameObject.GetComponent<Player>(), this);
        }
    }
}

/*
 * Keeps a serialized set of section objects, hiding one by index and reactivating all on reset.
 */
using UnityEngine;

public class SectionManager : MonoSingleton<SectionManager>
{
    [SerializeField]
    GameObject[] _sections;

	public void Reset()
	{
        Debug.Log("RESLE SECTIONS");
        foreach (var go in _sections)
        {
            go.SetActive(true);
        }
	}

    /// <summary>
    /// An index outside _sections throws.
    /// </summary>
    public void Hide(int index)
    {
        _sections[index].SetActive(false);
    }
}

/*
 * Tracks the chosen ball material on the selection screen: a touched GUIBall is matched to its
 * index in Balls, which picks the material at that same index in Materials and moves the Selection
 * marker over that ball, and StartGame hands the chosen material to the game manager.
 */
using UnityEngine;

public class GUIBallSelect : MonoSingleton<GUIBallSelect>
{

    public Transform Selection;
    public GUIBall[] Balls;
    public Material[] Materials;

    private Material _selectedMaterial;

    void OnEnable()
    {
        // Each enable resets the choice to the first ball, so Balls and Materials need at least
        // one entry.
        SelectMaterial(0);
    }

    private void SelectMaterial(int index)
    {
        _selectedMaterial = Materials[index];
        var newPos = Balls[index].transform.position;
        // Keeps the marker's own depth so that only its x and y follow the ball.
        newPos.z = Selection.position.z;
        Selection.position = newPos;
    }

    public void StartGame()
    {
        MonoSingleton<GameManager>.Instance.SetBall(_selectedMaterial);
    }

    public void SelectBall(GUIBall ball)
    {
        // A ball that is not in Balls leaves the selection unchanged.
        for (int i = 0; i < Balls.Length; i++)
        {
            if (Balls[i] == ball)
            {
                SelectMaterial(i);
                Debug.Log("SELECT " + i);
                break;
            }
        }
    }


}

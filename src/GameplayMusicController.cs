/*
 * Switches background music with the game-over state: when the game is over the music stops, and
 * otherwise one track plays on a loop.
 */
using UnityEngine;

public class GameplayMusicController : MonoBehaviour
{
    private void Start()
	{
        AddEventListener();
	}

    /// <summary>
    /// Unsubscribing keeps the static event from calling into a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        RemoveEventListener();
    }
   
    private void AddEventListener()
    {
        GameCore.Game.OnGameOverChanged += HandleOnGameOverChanged;
    }

    private void RemoveEventListener()
    {
        GameCore.Game.OnGameOverChanged -= HandleOnGameOverChanged;
    }

    private void HandleOnGameOverChanged(bool isGameOver)
    {
        if (isGameOver)
        {
            SoundAndMusicController.StopBGM();
        }
        else
        {
            SoundAndMusicController.PlayBGM(BGM.rollinat5,true);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the game-over panel with the stored result.
/// </summary>
public class UITriger : MonoBehaviour
{
    public GameObject gameOverPanel;
    public Text resultText;

    public void GO()
    {
        gameOverPanel.SetActive(true);
        resultText.text = PlayerPrefs.GetString("gameOver");
    }
}

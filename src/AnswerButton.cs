/*
 * Shows one answer choice on a button. When clicked, it reports whether that answer is correct to
 * the scene's BattleController, which Start finds in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerButton : MonoBehaviour
{
    [Space]
    public Text answerText;
    [Space]
    public AnswerData answerData;
    
    BattleController battleController;
    private void Start()
    {
        battleController = FindObjectOfType<BattleController>();
    }
    private void Update()
    {
        
    }
    public void Setup(AnswerData data)
    {
        answerData = data;
        answerText.text = answerData.answerText;
    }
    public void HandleClick()
    {
        battleController.AnswerButtonClicked(answerData.isCorrect);
    }
}

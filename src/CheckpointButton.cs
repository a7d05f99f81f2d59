/*
 * Records the checkpoint index passed to Setup in a public field; Start and Update do nothing.
 */
using UnityEngine;

public class CheckpointButton : MonoBehaviour
{
    [Space]
    public DataController dataController;
    [Space]
    public int checkpointIndex;

    private void Start()
    {
        
    }
    private void Update()
    {
        
    }
    public void Setup(int index)
    {
        checkpointIndex = index;
    }
}

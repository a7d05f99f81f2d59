/*
 * Persists across scene loads and writes its lastCheckpoint coordinates to the history record in
 * the online database on Start. It flips its isMoving flag whenever SwitchState is called, as the
 * battle's win button does.
 */
using UnityEngine;
using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;

public class MoveController : MonoBehaviour
{
    [Space]
    public float speed;
    [Space]
    public bool isMoving;
    [Space]
    public Vector2 lastCheckpoint;
    private DatabaseReference reference;
    
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);

        FirebaseApp.DefaultInstance.SetEditorDatabaseUrl("https://quiz-database.example/");
        reference = FirebaseDatabase.DefaultInstance.RootReference;

        // x and y are written as two separate child values under lastCheckpoint.
        reference.Child("history").Child("cyrovel").Child("lastCheckpoint").Child("x").SetValueAsync(lastCheckpoint.x);
        reference.Child("history").Child("cyrovel").Child("lastCheckpoint").Child("y").SetValueAsync(lastCheckpoint.y);

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SwitchState()
    {
        isMoving = !isMoving;
    }
}

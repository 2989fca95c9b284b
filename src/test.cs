/*
 * Moves its UI element down by speed each frame. Once the element falls below minus its own
 * height, it jumps above the canvas top and repeats.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    RectTransform canvas;
    RectTransform button;
    Vector3 startingPosition;
    public float speed;

    void Start()
    {
        button = gameObject.GetComponent<RectTransform>();
        canvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
        startingPosition = transform.position;
        // Overrides any inspector value, so the element moves down 10 units per frame.
        speed = -10;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0,speed,0);
        if (button.position.y < -button.rect.height){
            transform.position = new Vector3(startingPosition.x, canvas.rect.height + button.rect.height, startingPosition.z);
        }
    }
}

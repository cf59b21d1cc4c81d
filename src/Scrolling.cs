/*
 * Slides an object along one axis from its starting local position, repeating every tileSizeX
 * units.
 */
using UnityEngine;

public class Scrolling : MonoBehaviour
{
    public enum Direction
    {
        Right,
        Left
    };

    public float scrollSpeed;
    public float tileSizeX;
    public Direction moveDirection;

    private Vector3 direction;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.localPosition;
        switch (moveDirection)
        {
            case Direction.Left: direction = Vector3.left; break;
            case Direction.Right: direction = Vector3.right; break;
        }
    }

    void Update()
    {
        // Mathf.Repeat keeps the offset in [0, tileSizeX). For example, speed 2, size 10 and time
        // 6 give 2. Time.time counts from startup, so the first offset need not be 0.
        float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeX);
        transform.localPosition = startPosition + direction * newPosition;
    }
}

using UnityEngine;

/// <summary>
/// Makes an object (the guide arrow) bob to and fro along its local y around the place where
/// StartShaking found it, until EndShaking puts it back there.
/// </summary>
public class ShakingObj : MonoBehaviour
{
    public float amplitude = 10f;
    // Full swings per second.
    public float frequency = 2f;

    private bool _shaking;
    private Vector3 _basePos;
    private Vector3 _offset;
    private float _time;

    public void StartShaking()
    {
        // Called again while shaking and not moved meanwhile: keeps the place it shakes around.
        if (!_shaking || transform.localPosition != _basePos + _offset)
        {
            _basePos = transform.localPosition;
        }
        _offset = Vector3.zero;
        _time = 0f;
        _shaking = true;
    }

    public void EndShaking()
    {
        if (!_shaking)
        {
            return;
        }
        _shaking = false;
        transform.localPosition = _basePos;
        _offset = Vector3.zero;
    }

    void Update()
    {
        if (!_shaking)
        {
            return;
        }
        _time += Time.deltaTime;
        _offset = new Vector3(0f, amplitude * Mathf.Sin(_time * frequency * 2f * Mathf.PI), 0f);
        transform.localPosition = _basePos + _offset;
    }
}

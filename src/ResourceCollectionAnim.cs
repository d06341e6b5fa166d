using System.Collections;
using UnityEngine;

/// <summary>
/// One collection of a resource: a few copies of the template icon appear around the start
/// point one after another and fly to the template's Target; when the last arrives the whole
/// animation object is destroyed (ResourceCollectionGroup makes a new one for each collection).
/// </summary>
public class ResourceCollectionAnim : MonoBehaviour
{
    public ResourceFlyTemplate template;
    public int iconCount = 5;
    // Seconds each icon flies.
    public float duration = 0.8f;
    // Seconds between two icons setting off.
    public float interval = 0.08f;
    // How far from the start point (local units) an icon may appear.
    public float spread = 0.5f;

    /// <summary>
    /// Starts the icons at startPos, a local position in the parent group.
    /// </summary>
    public void Play(Vector2 startPos)
    {
        transform.localPosition = new Vector3(startPos.x, startPos.y, 0f);
        Utils.SetActive(template.gameObject, false);
        StartCoroutine(Fly());
    }

    private IEnumerator Fly()
    {
        for (int i = 0; i < iconCount; i++)
        {
            GameObject icon = Instantiate(template.gameObject) as GameObject;
            Utils.AddChildAndReset(gameObject, icon);
            icon.transform.localPosition = new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), 0f);
            Utils.SetActive(icon, true);
            StartCoroutine(FlyIcon(icon.transform));
            if (interval > 0f)
            {
                yield return new WaitForSeconds(interval);
            }
        }
        yield return new WaitForSeconds(duration);
        Destroy(gameObject);
    }

    private IEnumerator FlyIcon(Transform icon)
    {
        Vector3 from = icon.position;
        float time = 0f;
        while (time < duration)
        {
            time += Time.deltaTime;
            icon.position = Vector3.Lerp(from, template.Target.position, Mathf.Clamp01(time / duration));
            yield return null;
        }
        Destroy(icon.gameObject);
    }
}

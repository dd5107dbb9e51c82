/*
 * Container that releases itself based on its children. With bull off it destroys its GameObject
 * once no children remain. With bull on it deactivates itself once every child is inactive, and
 * reactivates all children when enabled again so that a reused container starts full.
 */
using UnityEngine;

public class BulletAutoRelease : MonoBehaviour
{
    public bool bull;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        if (transform.childCount == 0 && !bull)
        {
            Destroy(gameObject);
            return;
        }
        CheckChild();
    }
    public void CheckChild()
    {
        if (!bull)
        {
            return;
        }
        bool anyChildActive = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeInHierarchy)
                anyChildActive = true;
        }
        if (!anyChildActive)
        {
            gameObject.SetActive(false);
        }
    }
    private void OnDisable()
    {
        if (!bull)
        {
            return;
        }
    }
    private void OnEnable()
    {
        if (!bull)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}

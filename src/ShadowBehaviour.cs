/*
 * Base class whose transform, gameObject and collider properties hide MonoBehaviour's versions.
 * Each looks the component up once and keeps it in a field. It adds position shortcuts and
 * show/hide helpers, which the other behaviours here inherit.
 */
using UnityEngine;

public class ShadowBehaviour : MonoBehaviour
{
    private Transform _baseTransform;
    private GameObject _baseGameObject;
    private Vector3 _position;
    private Collider _collider;

    /// <summary>
    /// Unity's overloaded null test also treats a destroyed object as null, so in that case the
    /// lookup is repeated.
    /// </summary>
    public Transform transform
    {
        get
        {
            if (_baseTransform == null)
            {
                _baseTransform = base.transform;
            }
            return _baseTransform;
        }
    }

    public Vector3 position
    {
        get
        {
            return transform.position;
        }
        set
        {
            transform.position = value;
        }
    }

    public Vector3 localPosition
    {
        get
        {
            return transform.localPosition;
        }
        set
        {
            transform.localPosition = value;
        }
    }

    /// <summary>
    /// If the base lookup throws, the exception is logged and the cached field is returned, which
    /// can be null.
    /// </summary>
    public GameObject gameObject
    {
        get
        {
            try
            {
                if (_baseGameObject == null)
                {
                    _baseGameObject = base.gameObject;
                }
            }
            catch
            {
                Debug.Log("UNITY SUX");
            }
            return _baseGameObject;
        }
    }

    public Collider collider
    {
        get
        {
            if (_collider == null)
            {
                _collider = base.collider;
            }
            return _collider;
        }
    }

    /// <summary>
    /// Unlike Show and Hide, this tolerates a null gameObject.
    /// </summary>
    public void SetActive(bool value)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(value);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

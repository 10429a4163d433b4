using UnityEngine;

public class SellItemList : MonoBehaviour
{
    [SerializeField] private int id;
    public int Id { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        // The serialized id replaces any value given to SetId before Start.
        SetId(id);
    }

    public void SetId(int id)
    {
        Id = id;
    }
}

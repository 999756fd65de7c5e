/*
 * Public parameterless methods either destroy this object or forward to a commond component found
 * by a fixed path under the hierarchy root.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour
{
    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void del_this()
    {
        // Removes this whole GameObject, children included.
        Destroy(gameObject);
    }
    public void blood()
    {
    }
    public void role_a()
    {
        // The path is searched from the topmost ancestor, so the object must sit in that
        // hierarchy.
        transform.root.Find("story/order/master_nature").GetComponent<commond>().ani_over_role();
    }
    public void master_a()
    {
        transform.root.Find("story/order/master_nature").GetComponent<commond>().ani_over_master();
    }
    public void win_ain()
    {
        transform.root.Find("story/order/master_nature").GetComponent<commond>().ani_win();//very important!!!
    }
    public void lose_ain()
    {
        transform.root.Find("story/order/master_nature").GetComponent<commond>().ani_lose();//very important!!!
    }
    /// <summary>
    /// Static, so one value is shared by every instance.
    /// </summary>
    public static int skill = 1;

}

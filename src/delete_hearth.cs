using UnityEngine;

public class delete_hearth : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit.collider != null)
            {
                //Megérintett szív vagy pillangó törlése
                if (hit.transform.gameObject == gameObject)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}

using UnityEngine;

public class ExampleClass : MonoBehaviour {
    public Camera cam;
    // list of color u want to display on the scrached mask
    Color[] colors = new[] { Color.blue, Color.red, Color.blue, Color.red };
    // alpha is the main reveal factor
    Color c = new Color(1f, 1f, 1f, 0f);

    // Use this for initialization
    void Start()
    {
        cam = this.GetComponent<Camera>();
    }
	
	// Update is called once per frame
	void Update()
    {
        // we are only interested in mouse-down events
        if (!Input.GetMouseButton(0))
            return;

        // fire a ray and see where it hits on the Reveal GameObject
        var ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, 5f))
        {
            return;
        }
        Debug.Log("--- " + Input.mousePosition);

        // at this point it DID hit the Reveal object
        var r = hit.transform.GetComponent<Renderer>();
        var meshCollider = hit.collider as MeshCollider;
        if (r == null || r.sharedMaterial == null || r.sharedMaterial.mainTexture == null || meshCollider == null)
            return;

        // Reads r.material, not sharedMaterial, so the pixel edits go to this renderer's own
        // material instance.
        var tex2D = r.material.mainTexture as Texture2D;
        var pixelUV = hit.textureCoord;
        // UV runs from 0 to 1, so on a 256 wide texture u = 0.5 becomes pixel 128.
        pixelUV.x *= tex2D.width;
        pixelUV.y *= tex2D.height;
        // Only one pixel per frame is set, to transparent white. Apply uploads the change to the
        // GPU.
        tex2D.SetPixel((int)pixelUV.x, (int)pixelUV.y, c);
        tex2D.Apply();
    }

    
}

/*
 * Puts the skeletons on this object and their mask on one stencil reference, so the mask's shader
 * can clip them. The materials changed in Start are kept and reassigned before each render, then
 * destroyed with the component.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

public class MaskHelper : MonoBehaviour
{
	public GameObject mask;
	private SkeletonAnimation[] skeletonAnimations;
	private int stencilRef;
	public float stencilId = 2;

	private List<Material> replacementMaterials = new List<Material>();

	private void Awake()
	{
		// Looked up once, so the property is set by id afterwards.
		this.stencilRef = Shader.PropertyToID("_StencilRef");
	}

	private void Start()
	{
		skeletonAnimations = GetComponents<SkeletonAnimation>();

		foreach(SkeletonAnimation animation in skeletonAnimations)
		{
			// Reading material gives this renderer its own copy, so setting the stencil doesn't
			// touch the shared asset.
			var replacementMaterial = animation.GetComponent<MeshRenderer>().material;
			replacementMaterial.SetFloat(this.stencilRef, stencilId);
			replacementMaterials.Add(replacementMaterial);

			mask.GetComponent<Renderer>().material.SetFloat(this.stencilRef, stencilId);
		}
	}

	void OnWillRenderObject()
	{
		if(gameObject == null || skeletonAnimations == null || skeletonAnimations.Length <= 0)
		{
			return;
		}

		for(int i=0; i<skeletonAnimations.Length; i++)
		{
			var animation = skeletonAnimations[i];
			// Reapplied every render so the stencil copy stays on; index i matches the order from
			// Start.
			animation.GetComponent<MeshRenderer>().sharedMaterial = replacementMaterials[i];
		}
	}

	void OnDestroy()
	{
		for(int i=0; i<skeletonAnimations.Length; i++)
		{
			var animation = skeletonAnimations[i];
			animation.GetComponent<MeshRenderer>().sharedMaterial = null;
		}
		
		// The copies made in Start belong to this component, so they are destroyed here.
		for (var i = 0; i < replacementMaterials.Count; i++)
		{
			var replacementMaterial = replacementMaterials[i];
			Object.Destroy(replacementMaterial);
		}
	}
}

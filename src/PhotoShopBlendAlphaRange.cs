/*
 * Image effect that blits the rendered image through a material built from curShader. It passes
 * blendTexture and a _Threshold value that Update sweeps back and forth between alphaMinValue and
 * alphaMaxValue.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PhotoShopBlendAlphaRange : MonoBehaviour {
	public Shader curShader;

	public Texture blendTexture;

	public float alphaMinValue;

	public float alphaMaxValue;

	public int alphaFrameCount;

	private Material curMaterial;

	private float threshold;

	private bool isIncreaseing = true;

	void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		
		if (!curShader || !curShader.isSupported)
		{
			enabled = false;
			return;
		}
	}

	void Update()
	{
		// Each frame moves the threshold by the range divided by alphaFrameCount. For example, 0
		// to 1 over 20 frames gives steps of 0.05, so one sweep takes 20 frames. The threshold
		// starts at 0, not at alphaMinValue.
		threshold += (alphaMaxValue - alphaMinValue) / alphaFrameCount * (isIncreaseing ? 1 : -1);
		if(threshold >= alphaMaxValue) 
		{
			isIncreaseing = !isIncreaseing;
			threshold = alphaMaxValue;
		}
		else if(threshold <= alphaMinValue)
		{
			isIncreaseing = !isIncreaseing;
			threshold = alphaMinValue;
		}
		material.SetFloat("_Threshold", threshold);
	}

	Material material
	{
		get
		{
			if (curMaterial == null)
			{
				curMaterial = new Material(curShader);
				curMaterial.hideFlags = HideFlags.None;
			}
			return curMaterial;
		}
	}

	
	void OnRenderImage(RenderTexture source, RenderTexture dest)
	{
		if (curShader != null)
		{
            material.SetTexture("_BlendTex", blendTexture);
            Graphics.Blit(source, dest, material);
		}
		else
		{
			Graphics.Blit(source, dest);
		}
	}
	
	void OnDisable()
	{
		if (curMaterial)
		{
			DestroyImmediate(curMaterial);
		}
	}
}

/*
 * Each frame, this samples the light probe interpolated at the object's position. It rescales the
 * nine RGB spherical-harmonic coefficients from that probe using constants from SHBasis and writes
 * them into seven material vectors, cAr through cC. Start must call Initialize first, or every
 * constant stays zero and all vectors except cC.w come out zero.
 */
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Holds scaling constants derived from √π; for example fC0 = 1/(2·√π) ≈ 0.2821 and fC1 = √3/(3·√π)
/// ≈ 0.3257.
/// </summary>
public struct SHBasis
{
	public float s_fSqrtPI;   
	public float fC0, fC1, fC2, fC3, fC4;
	public void Initialize()
	{
		s_fSqrtPI = Mathf.Sqrt(Mathf.PI);      
		fC0 = 1.0f / (2.0f * s_fSqrtPI);
		fC1 = Mathf.Sqrt(3.0f) / (3.0f * s_fSqrtPI);
		fC2 = Mathf.Sqrt(15.0f) / (8.0f * s_fSqrtPI);
		fC3 = Mathf.Sqrt(5.0f) / (16.0f * s_fSqrtPI);
		fC4 = 0.5f * fC2;
	}
}

public class IrradianceEnvMap: MonoBehaviour {

    private SHBasis m_basis;                            
    private Vector4[] m_shCoefficient = new Vector4[7];
    /// <summary>
    /// Flattened coefficients: coefficient i of channel c sits at i*3+c, so index 18 is coefficient
    /// 6 of red and 26 is coefficient 8 of blue.
    /// </summary>
    private float[] coeff=new float[27];
    Vector3 m_position = new Vector3(0f, 0f, 0f);
	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().useLightProbes=true;
		m_basis.Initialize();
	}
	
	public void SetTexture(Texture a_texture)
	{
		GetComponent<Renderer>().material.SetTexture("_MainTex",a_texture);

	}
	
	
	// Update is called once per frame
	void Update () {

	
		// With no probes in the scene there is nothing to sample, so the material vectors are left
		// unchanged this frame.
		if(LightmapSettings.lightProbes==null)
			return;
		
		m_position = transform.position;
		SphericalHarmonicsL2 sh;
		LightProbes.GetInterpolatedProbe(m_position, GetComponent<Renderer>(), out sh);
		for (int i = 0; i < 9; i++)
			for (int c = 0; c < 3; c++)
				coeff[i * 3 + c] = sh[c, i];
		
		// Rows 0–2 each hold one colour channel of coefficients 1–3 plus a constant term in w.
		// Coefficient 6 is subtracted here and reappears, tripled, in the z of rows 3–5.
		m_shCoefficient[0].x = -m_basis.fC1 * coeff[9];
		m_shCoefficient[0].y = -m_basis.fC1 * coeff[3];
		m_shCoefficient[0].z = m_basis.fC1 * coeff[6];
		m_shCoefficient[0].w = m_basis.fC0 * coeff[0] - m_basis.fC3 * coeff[18];
		m_shCoefficient[1].x = -m_basis.fC1 * coeff[10];
		m_shCoefficient[1].y = -m_basis.fC1 * coeff[4];
		m_shCoefficient[1].z = m_basis.fC1 * coeff[7];
		m_shCoefficient[1].w = m_basis.fC0 * coeff[1] - m_basis.fC3 * coeff[19];
		m_shCoefficient[2].x = -m_basis.fC1 * coeff[11];
		m_shCoefficient[2].y = -m_basis.fC1 * coeff[5];
		m_shCoefficient[2].z = m_basis.fC1 * coeff[8];
		m_shCoefficient[2].w = m_basis.fC0 * coeff[2] - m_basis.fC3 * coeff[20];
		m_shCoefficient[3].x = m_basis.fC2 * coeff[12];
		m_shCoefficient[3].y = -m_basis.fC2 * coeff[15];
		m_shCoefficient[3].z = 3 * m_basis.fC3 * coeff[18];
		m_shCoefficient[3].w = -m_basis.fC2 * coeff[21];
		m_shCoefficient[4].x = m_basis.fC2 * coeff[13];
		m_shCoefficient[4].y = -m_basis.fC2 * coeff[16];
		m_shCoefficient[4].z = 3 * m_basis.fC3 * coeff[19];
		m_shCoefficient[4].w = -m_basis.fC2 * coeff[22];
		m_shCoefficient[5].x = m_basis.fC2 * coeff[14];
		m_shCoefficient[5].y = -m_basis.fC2 * coeff[17];
		m_shCoefficient[5].z = 3 * m_basis.fC3 * coeff[20];
		m_shCoefficient[5].w = -m_basis.fC2 * coeff[23];
		// Coefficient 8 of each channel goes into the xyz of cC; w is fixed at 1.
		m_shCoefficient[6].x = m_basis.fC4 * coeff[24];
		m_shCoefficient[6].y = m_basis.fC4 * coeff[25];
		m_shCoefficient[6].z = m_basis.fC4 * coeff[26];
		m_shCoefficient[6].w = 1.0f;
		
		
        GetComponent<Renderer>().material.SetVector("cAr", m_shCoefficient[0]);
        GetComponent<Renderer>().material.SetVector("cAg", m_shCoefficient[1]);
        GetComponent<Renderer>().material.SetVector("cAb", m_shCoefficient[2]);
        GetComponent<Renderer>().material.SetVector("cBr", m_shCoefficient[3]);
        GetComponent<Renderer>().material.SetVector("cBg", m_shCoefficient[4]);
        GetComponent<Renderer>().material.SetVector("cBb", m_shCoefficient[5]);
        GetComponent<Renderer>().material.SetVector("cC", m_shCoefficient[6]);
	}
	void OnDestroy() {
	}
   
}

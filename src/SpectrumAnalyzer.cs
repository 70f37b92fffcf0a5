using UnityEngine;

public class SpectrumAnalyzer : MonoBehaviour {
	public GameObject cube;
	
	private Transform[,] cubes;
	public Color start = Color.white;
	public Color end = Color.red;
	
	private Vector3 cubeGravity;
	public float fallRate = 0.5f;
	private AudioPlayer aplayer;
	
	void Start () {
		aplayer = AudioPlayer.instance;
		// There is one cube per sample, and only column 0 is filled and read.
		cubes = new  Transform[aplayer.samples.Length,2];
	
		GameObject tempCube;
		
		for(int x = 0; x < aplayer.samples.Length; x++ )
		{
			for(int z = 0; z < 1; z++)
			{
			
				// Cubes sit one unit apart along x.
				tempCube = (GameObject)Instantiate(cube, new Vector3(transform.position.x+x, transform.position.y, transform.position.z+z), Quaternion.identity);
				cubes[x,z] = tempCube.transform;
				cubes[x,z].parent = this.transform;
				
			}
		}
	}
	
	void Update () {
		// This becomes (0, fallRate, 0), so falling shrinks only y, and by a fixed amount per
		// frame.
		cubeGravity = Vector3.up * fallRate;
		scaleCubes();
	}
	
	//scale the cube to a size based by values in the freq spectrum
	//then lerp between colors btween the small cubes and the larger cubes
	void scaleCubes(){
		for(int x = 0; x < aplayer.samples.Length; x++ )
		{
			for(int z = 0; z < 1; z++)
			{
				Vector3 scale = cubes[x,z].localScale;
				// The weight grows with the bin index; for example, bin 10 with sample 0.1 gives
				// 12.
				float yVal = Mathf.Clamp(aplayer.samples[x] * (20+(x*x)),0,30);

				Vector3 newScale = new Vector3(scale.x, yVal, yVal);
				// Cubes jump up instantly and sink gradually.
				if(newScale.y >= scale.y) //determine is the cube should fall or rise
					scale = newScale;
				else
					scale -= cubeGravity;
				
				// Bin 0 always shows the start colour, while bin 5 with sample 0.02 is halfway.
				float colorVal = Mathf.Clamp(aplayer.samples[x] * (x * x),0,1);
				cubes[x,z].renderer.material.color = Color.Lerp(start,end,colorVal);

				cubes[x,z].localScale = scale;
				
			}
		}
	}
}

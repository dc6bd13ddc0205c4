using UnityEngine;

public class utilMy {

	// A screen under 7 inches across (pixels over dots per inch) is a phone's.
	public static bool isPhone(int width, int height, float dpi){

		float inches=(float)System.Math.Sqrt((double)width*width+(double)height*height)/dpi;
		return inches<7f;

	}

}

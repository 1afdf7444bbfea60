/*
 * Enumerates the two gallery image load formats, PNG and JPEG.
 */
using UnityEngine;
using SimpleJSON;



public enum IOSGalleryLoadImageFormat {
	PNG,
	JPEG
}

// A stand-in for the SimpleJSON library, not the real one: src/IOSGalleryLoadImageFormat.cs only
// names the namespace and calls nothing in it, so the namespace is all there is.
namespace SimpleJSON {
}

/*
 * Gives a texture from a given manifest bundle, a thumbnail check and its composite downloader.
 */
using Bundles;
using UnityEngine;

public interface IBundledTexture
{
	Texture GetTextureFromBundle(Manifest.Bundle bundle);
	bool HasThumbnail();
	CompositeBundleDownloader Downloader { get; }
}

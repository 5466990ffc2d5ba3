/*
 * Exposes readiness, cache status and download state of bundle downloading, plus calls to cache
 * and to make a request that reports a bool.
 */
using Bundles;
using UnityEngine;

public interface IBundleDownloader
{
	bool IsReady { get; }
	bool IsCached { get; }

	BundlesDownloadState DownloadState { get; }

	void UserCache();

	void Cache();

	bool Request();
}

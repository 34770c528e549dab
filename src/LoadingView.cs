/*
 * Shows download progress as nine heart images plus an "x/y" counter, refreshed every frame. While
 * an asset bundle is loading, it reads DownloadManager progress and adds opened bundles to the zip
 * count. Otherwise it uses ZipDownloader progress alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingView : MonoBehaviour
{
	Text Text_Mes;
	Text Text_Progress;
	Image[] Img_Heart;

	void Start ()
	{
		Text_Mes = this.transform.FindDeep("Text_Mes").GetComponent<Text>();

		Text_Progress = this.transform.FindDeep("Text_Progress").GetComponent<Text>();
		Text_Progress.text = string.Empty;
		Img_Heart = new Image[9];
		for (int i = 0; i < Img_Heart.Length; i++) {
			// Hearts are found by the names Img_Heart_1 through Img_Heart_9.
			Img_Heart[i] = this.transform.FindDeep("Img_Heart_" + (i + 1)).GetComponent<Image>();

		}
	}

	// Update is called once per frame
	void Update ()
	{
		Text_Mes.text = VelriNex.App.GetLang("download_annotation");
		if (StartController.instance.isLoadingAssetBundle) {
			for (int i = 0; i < Img_Heart.Length; i++) {
				// The first heart is lit even at zero progress. For example, progress 0.5 gives
				// (int)4.5 = 4, which lights hearts 0 to 4.
				if (i <= (int)(DownloadManager.instance.progressAB * Img_Heart.Length)) {
					Img_Heart[i].enabled = true;
				} else {
					Img_Heart[i].enabled = false;
				}
			}
			if (DownloadManager.instance.totalAB <= 0) {
				Text_Progress.text = "1/1";
			} else {
				// Counts opened bundles plus finished zip downloads, out of 10 plus the zip total.
				Text_Progress.text = (StartController.instance.openAssetBundleCnt + (ZipDownloader.instance.downloadProgressMax - ZipDownloader.instance.downloadProgress)) + "/" + (10 + ZipDownloader.instance.downloadProgressMax);
			}


		} else {
			for (int i = 0; i < Img_Heart.Length; i++) {
				if (i <= (int)(ZipDownloader.instance.progress * Img_Heart.Length)) {
					Img_Heart[i].enabled = true;
				} else {
					Img_Heart[i].enabled = false;
				}
			}

			// Once no zip downloads remain, the counter reads "1/1".
			if (ZipDownloader.instance.downloadProgressMax - ZipDownloader.instance.downloadProgress <= 0) {
				Text_Progress.text = "1/1";
			} else {
				Text_Progress.text = (ZipDownloader.instance.downloadProgressMax - ZipDownloader.instance.downloadProgress) + "/" + (10 + ZipDownloader.instance.downloadProgressMax);
			}
		}

	}
}

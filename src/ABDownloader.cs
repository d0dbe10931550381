/*
 * Downloads a file from a URL to a local path on a background thread, resuming from whatever bytes
 * the destination file already holds. DownloadABFileASync stores the source and destination in
 * public fields, then starts a thread that runs StartDownload, which reads those fields.
 * StartDownload compares the server's content length with the local file size, then fetches the
 * rest in ranged requests of about one megabyte each and appends them to the file. Results are
 * reported through the bDownloadError and bDownloadInProgress flags, which Update checks on the
 * main thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;

public class ABDownloader : MonoBehaviour
{
	Thread downloadThread;
	bool bDownloadError;
	bool bDownloadStarted;
	bool bDownloadInProgress;

	public string sSourceURL = string.Empty;
	public string sDestinationPath = string.Empty;


	void Start()
	{
	}

	void Update()
	{
		if (bDownloadStarted)
		{
			if (bDownloadError || !bDownloadInProgress )
			{
				bDownloadStarted = false;
			}
		}
	}

	public void DownloadABFileASync(string source, string destination)
	{
		// The fields must be set before the thread starts, because StartDownload reads its inputs
		// from them rather than from parameters.
		sDestinationPath = destination;
		sSourceURL = source;

		if (downloadThread != null)
		{
			downloadThread = null;
		}

		downloadThread = new Thread(new ThreadStart(StartDownload));
		downloadThread.Start();
	}

	public void StartDownload()
	{
		long iFileSize = 0;
		int iBufferSize = 1024 * 1024;
		long iBytesRead = 0;

		FileStream saveFileStream;
		if (File.Exists(sDestinationPath))
		{
			FileInfo fileInfo = new FileInfo(sDestinationPath);
			iBytesRead = fileInfo.Length;
		}
		
		// A non-empty local file becomes the resume offset, so it is opened for Append and new
		// bytes land after it; otherwise Create starts an empty file.
		if (iBytesRead > 0)
		{
			saveFileStream = new FileStream(sDestinationPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
		}
		else
		{
			saveFileStream = new FileStream(sDestinationPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
		}

		try
		{
			// Creates an HttpWebRequest for the specified URL.   
			var myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sSourceURL);

			// Sends the HttpWebRequest and waits for a response.  
			HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
			Stream readStream = myHttpWebResponse.GetResponseStream();

			iFileSize = myHttpWebResponse.ContentLength;

			if (iFileSize == iBytesRead)
            {
				Debug.Log("Download is complete : " + sSourceURL);
				myHttpWebResponse.Close();
				saveFileStream.Close();
				saveFileStream.Dispose();
				bDownloadInProgress = false;
				return;
            }
			else if (iFileSize < iBytesRead)
            {
				Debug.Log("Download is corrupted : " + sSourceURL);
				saveFileStream.Close();
				saveFileStream.Dispose();
				iBytesRead = 0;
				File.Delete(sDestinationPath);
				saveFileStream = new FileStream(sDestinationPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
			}
			else
            {
				Debug.Log("Download is incomplete : " + iBytesRead + " : " + sSourceURL);
			}

			int bytesReceived = -1;
			byte[] readBytes = new byte[iBufferSize];

			bool bDownloadLoop = iBytesRead < iFileSize;
			while (bDownloadLoop)
			{
				myHttpWebResponse.Close();
				myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sSourceURL);
				// Example: with 3145728 bytes already saved, the range asked for is 3145728 to
				// 4194304. The loop advances by however many bytes one Read returns, so a short
				// read only makes the next range start earlier.
				myHttpWebRequest.AddRange( (int) iBytesRead, (int) (iBytesRead + iBufferSize ));

				myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
				readStream = myHttpWebResponse.GetResponseStream();

				bytesReceived = readStream.Read(readBytes, 0, readBytes.Length);
				if (bytesReceived > 0)
                {
					saveFileStream.Write(readBytes, 0, bytesReceived);
					iBytesRead += bytesReceived;
					bDownloadLoop = iBytesRead < iFileSize;
				}
				else
				{
					// A zero-byte read ends the loop, and the size check below then records an
					// error.
					bDownloadLoop = false;
				}
			}
			myHttpWebResponse.Close();

			saveFileStream.Close();
			saveFileStream.Dispose();
			if (iBytesRead == iFileSize)
            {
				bDownloadInProgress = false;
				Debug.Log("Download is complete SUCCESS: " + sSourceURL);
			}
            else
            {
				bDownloadInProgress = false;
				bDownloadError = true;
				Debug.Log("Download is complete FAILURE: " + sSourceURL);
			}
		}
		catch(Exception e)
		{
			// The partial file is kept here, so a later call resumes from its current length.
			saveFileStream.Close();
			saveFileStream.Dispose();
			bDownloadError = true;
			Debug.Log("Download error : " + sSourceURL + " : " + e.ToString() );
			bDownloadInProgress = false;
		}
	}
}

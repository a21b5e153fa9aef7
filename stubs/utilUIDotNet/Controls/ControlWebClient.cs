// Stand-in for the maker's web client (the library can't be had): a real WebClient with the members cadUIDotNet uses.
using System;
using System.ComponentModel;
using System.Net;

namespace utilUIDotNet.Controls
{
	public enum eDownloadStatus { NotActive, Active, FinishedSuccess, FinishedFail }

	public class ControlWebClient : WebClient
	{
		/// <summary>The status code of the last answer; 0 when no answer came.</summary>
		public HttpStatusCode StatusCode { get; private set; }

		/// <summary>True when the last file download finished without error and was not cancelled.</summary>
		public bool FileDownloadSuccessful { get; private set; }

		/// <summary>The address, or null when the text is not one.</summary>
		public static Uri MakeUri(string text, UriKind kind)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			return Uri.TryCreate(text, kind, out Uri uri) ? uri : null;
		}

		protected override WebRequest GetWebRequest(Uri address)
		{
			StatusCode = 0;
			FileDownloadSuccessful = false;
			return base.GetWebRequest(address);
		}

		protected override WebResponse GetWebResponse(WebRequest request)
		{
			return Answered(() => base.GetWebResponse(request));
		}

		protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
		{
			return Answered(() => base.GetWebResponse(request, result));
		}

		/// <summary>Keeps the status code of the answer, also of one that comes as an error.</summary>
		private WebResponse Answered(Func<WebResponse> getResponse)
		{
			try
			{
				WebResponse response = getResponse();
				StatusCode = (response as HttpWebResponse)?.StatusCode ?? HttpStatusCode.OK;
				return response;
			}
			catch (WebException ex)
			{
				StatusCode = (ex.Response as HttpWebResponse)?.StatusCode ?? 0;
				throw;
			}
		}

		protected override void OnDownloadFileCompleted(AsyncCompletedEventArgs e)
		{
			FileDownloadSuccessful = e.Error == null && !e.Cancelled;
			base.OnDownloadFileCompleted(e);
		}
	}
}

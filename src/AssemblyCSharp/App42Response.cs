/*
 * Holds the answer to one App42 call. errorCode starts at STATUS_WATEING, and OnSuccess sets it to
 * STATUS_SUCCESS with the response, while OnException sets the exception's app error code with its
 * message. A caller can poll getAttErrorCode until the value changes. The empty subclasses differ
 * only by type.
 */
using System;
using com.shephertz.app42.paas.sdk.csharp;

namespace AssemblyCSharp
{
	// An App42 call's answer: STATUS_WATEING until answered, then STATUS_SUCCESS or the app error code.
	public class App42Response : App42CallBack
	{
		int errorCode = Constant.STATUS_WATEING;
		object result;

		public void OnSuccess(object response)
		{
			result = response;
			errorCode = Constant.STATUS_SUCCESS;
		}

		public void OnException(Exception e)
		{
			result = e.Message;
			errorCode = ((App42Exception)e).GetAppErrorCode();
		}

		public int getAttErrorCode() { return errorCode; }
		public object getResult() { return result; }
	}

	public class StorageResponseInsert : App42Response { }
	public class StorageResponseFindDocumentKeyValue : App42Response { }
	public class UserResponseCreate : App42Response { }
	public class ScoreBoardResponseMyRank : App42Response { }
	public class StorageResponseRankAll : App42Response { }
	public class ScoreBoardResponseNationMyRank : App42Response { }
	public class StorageResponseNationRank : App42Response { }
	public class ScoreBoardResponseContryMyRank : App42Response { }
	public class StorageResponseContryRank : App42Response { }
}

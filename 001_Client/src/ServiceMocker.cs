/*
 * Base for canned services: ProcessRequest casts an untyped request to TRequest and returns
 * OnRequest's answer.
 */
using UnityEngine;

public abstract class ServiceMocker<TRequest, TResponse> : MonoBehaviour
{
	public object ProcessRequest(object pRequest)
	{
		TRequest request = (TRequest)pRequest;
		return OnRequest(request);
	}

	public abstract TResponse OnRequest(TRequest pRequest);
}

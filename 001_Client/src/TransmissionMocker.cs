/*
 * Implements Transmitter by answering requests inside the process. SetParentObject adds the two
 * service components to a GameObject and indexes each one by the RouteAttribute template of its
 * request type. SendThenReceive finds a component by the route of the incoming request, calls
 * ProcessRequest through reflection, and passes the result's JSON to the callback synchronously.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using EvtaRio.Library.DataTransmission;
using UnityEngine;

public class TransmissionMocker : Transmitter
{
    GameObject parentObject;
    Dictionary<string, object> serviceMockers = new Dictionary<string, object>();

	public void SetParentObject( GameObject pParentObject )
	{
		parentObject = pParentObject;
		// Must run before SendThenReceive, and only once: a second call adds duplicate routes and
		// Dictionary.Add throws.
		CreateServiceMocker<BackupPlayerDataMocker>();
		CreateServiceMocker<RestorePlayerDataMocker>();
	}

    void CreateServiceMocker<T>() where T:MonoBehaviour
    {
        T mocker = parentObject.AddComponent<T>();
        string routeTemplate = GetRouteTemplateWithServiceMocker(mocker);

        serviceMockers.Add(routeTemplate, mocker);
    }

    static string GetRouteTemplateWithServiceMocker(object pServiceMocker)
    {
        Type type = pServiceMocker.GetType();
        Type baseType = type.BaseType;
        Type[] genericArguments = baseType.GetGenericArguments();
        // Takes the first generic argument of the direct base type; for example,
        // BackupPlayerDataMocker gives BackupPlayerDataRequestDTO.
        Type dtoType = genericArguments[0];

        return GetRouteTemplate(dtoType);
    }

    static string GetRouteTemplateWithRequest(object pRequest)
    {
        return GetRouteTemplate(pRequest.GetType());
    }

    static string GetRouteTemplate(Type pRequestType)
    {
        RouteAttribute routeAttribute = CustomAttributeHelper.GetAttribute<RouteAttribute>(pRequestType);

        return routeAttribute.Template;
    }

    public override void SendThenReceive(object pRequest, Action<string> pResponseTextCallback)
    {
        string key = GetRouteTemplateWithRequest(pRequest);
        object mocker = serviceMockers[key];

        // Reflection is needed because the dictionary stores the mockers as plain objects of
        // different generic types.
        MethodInfo methodInfo = mocker.GetType().GetMethod("ProcessRequest");
        object response = methodInfo.Invoke(mocker, new object[]{ pRequest });
        string responseText = JsonConvert.SerializeObject(response);

        if( pResponseTextCallback != null )
        {
            pResponseTextCallback(responseText);
        }
    }
}

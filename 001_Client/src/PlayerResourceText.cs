/*
 * Shows the player's coin or diamond amount and refreshes it when the matching resource event
 * fires. For coins it also listens for a temporary amount and shows the stored total plus that
 * amount. Listeners are added in Start and removed in OnDestroy.
 */
using Client.Models;
using GameSettingData = Client.Models.GameSettingData;
using EvtaRio.Library;
using UnityEngine;

public class PlayerResourceText : MonoBehaviour
{
    public GameSettingData.ResourceType resourceType;

    public RisingText text;

    private Client.Event.GameEvent gameEvent;

    private void Start()
    {
        // Only COIN and DIAMOND map to an event; other types leave gameEvent at its default.
        switch (resourceType)
        {
            case GameSettingData.ResourceType.COIN:
                gameEvent = Client.Event.GameEvent.RESOURCE_COIN;
                break;
            case GameSettingData.ResourceType.DIAMOND:
                gameEvent = Client.Event.GameEvent.RESOURCE_DIAMOND;
                break;
        }
        text.text = Client.Models.DataHelper.PlayerDataHelper.GetResourceAmount(Singleton<RuntimeDataHolder>.Instance.PlayerData, resourceType).ToString();

        EventCenter.AddListener(gameEvent, ResourceChange);
        if (resourceType == GameSettingData.ResourceType.COIN)
        {
            EventCenter.AddListener(Client.Event.GameEvent.RESOURCE_TEMP_COIN, ResourceTempChange);
        }
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(gameEvent, ResourceChange);
        if (resourceType == GameSettingData.ResourceType.COIN)
        {
            EventCenter.RemoveListener(Client.Event.GameEvent.RESOURCE_TEMP_COIN, ResourceTempChange);
        }
    }

    private void ResourceChange(EventData data)
    {
        text.text = Client.Models.DataHelper.PlayerDataHelper.GetResourceAmount(Singleton<RuntimeDataHolder>.Instance.PlayerData, resourceType).ToString();
    }

    private void ResourceTempChange(EventData data)
    {
        var noInt = (data as Notification<int>);
        // Adds the event's amount to the stored total without changing it: 500 stored and 30 sent
        // shows 530 until the next resource event shows the stored value again.
        text.text = (Client.Models.DataHelper.PlayerDataHelper.GetResourceAmount(Singleton<RuntimeDataHolder>.Instance.PlayerData, resourceType) + noInt.Parameter).ToString();
    }
}

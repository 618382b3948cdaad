/*
 * Hides controller input behind integer action ids, which GetActionId resolves from action names.
 * Callers either poll buttons and axes, including press duration and timed press checks, or
 * subscribe callbacks that receive InputEventData for one action id. Subscriptions exist
 * separately for axis changes, button presses and button releases, and each Unsubscribe method
 * takes the same callback and action id as its Subscribe counterpart.
 */
using UnityEngine;
using Rewired;
using System;

namespace Dalvovo.Services
{
    public interface IInputService : IGlobalService
    {
        int[] GetActionAxis();
        int[] GetActionButtons();
        bool GetAnyButton();
        bool GetButton(int actionButton);
        bool GetButtonUp(int actionButton);
        bool GetButtonDown(int actionButton);
        double GetButtonTimePressed(int actionButton);
        bool GetButtonTimedPressUp(int actionId, float time, float maxTime);
        bool GetButtonTimedPressDown(int actionId, float pressedTime);
        bool GetButtonTimedPress(int actionId, float pressedTime);
        float GetAxis(int actionAxis);
        void SubscribeAxis(Action<InputEventData> callback, int action);
        void SubscribeButtonPressed(Action<InputEventData> callback, int action);
        void SubscribeButtonReleased(Action<InputEventData> callback, int action);
        void UnsubscribeAxis(Action<InputEventData> callback, int action);
        void UnsubscribeButtonPressed(Action<InputEventData> callback, int action);
        void UnsubscribeButtonReleased(Action<InputEventData> callback, int action);

        int GetActionId(string actionName);

    }
}

/*
 * Receives takeover lifecycle callbacks from the Evsarix SDK. Each stage (start, load, dismiss,
 * fail, end) writes a fixed log line, and a load also displays the takeover in its built-in view.
 */
using UnityEngine;
using Evsarix;
using Evsarix.Takeover;
using Evsarix.Purchase;
using SimpleJSON;

internal class EvsarixTakeoverCallbacks: ICallback, ITakeoverCallback {
  public void onStartTakeoverRequest(TakeoverEvent takeoverEvent) {
    Debug.Log("onStartTakeoverRequest");
  }

  /// <summary>
  /// The response is shown as soon as it loads, with no other checks before display.
  /// </summary>
  public void onLoadTakeover(TakeoverEvent takeoverEvent, TakeoverResponse takeoverResponse) {
    Debug.Log("onLoadTakeover");
    takeoverResponse.showBuiltInView();
  }

  public void onDismissTakeover(TakeoverEvent takeoverEvent) {
    Debug.Log("onDismissTakeover");
  }

  public void onFailTakeover(TakeoverEvent takeoverEvent, EvsarixException exception) {
    Debug.Log("onFailTakeover");
  }

  public void onEndTakeoverRequest(TakeoverEvent takeoverEvent) {
    Debug.Log("onEndTakeoverRequest");
  }
}

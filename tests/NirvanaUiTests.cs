// The UI and Nirvana classes behind the Lua wraps, each driven the way its wrap calls it.
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Nirvana;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class NirvanaUiTests : PlayerTest
{
    [Fact]
    public void UINameTable_BindsAndFindsWidgetsByName()
    {
        var table = new GameObject("View").AddComponent<UINameTable>();
        var button = new GameObject("Button");
        var title = new GameObject("Title");

        // Add accepts new names and rejects a duplicate name. The first binding is kept, so
        // "ok_btn" still finds the button.
        Assert.True(table.Add("ok_btn", button));
        Assert.True(table.Add("title", title));
        Assert.False(table.Add("ok_btn", title));

        Assert.Same(button, table.Find("ok_btn"));
        Assert.Null(table.Find("missing"));
        Assert.Equal(2, table.GetCount());
        // Index 1 returns the second pair added, so the pairs come back in the order they were
        // added.
        table.GetBindPair2(1, out string name, out GameObject widget);
        Assert.Equal("title", name);
        Assert.Same(title, widget);
    }

    [Fact]
    public void EventTriggerListener_ForwardsPointerClickToListener()
    {
        var listener = new GameObject("Btn").AddComponent<EventTriggerListener>();
        var clicks = new List<PointerEventData>();
        listener.AddPointerClickListener(e => clicks.Add(e));

        var data = new PointerEventData(null) { position = new Vector2(10, 20) };
        // ExecuteEvents dispatches the click to the listener's object. The listener receives the
        // same PointerEventData instance that was passed in.
        ExecuteEvents.Execute(listener.gameObject, data, ExecuteEvents.pointerClickHandler);

        Assert.Single(clicks);
        Assert.Same(data, clicks[0]);
    }

    [Fact]
    public void Scheduler_RunsDelayedCallAfterItsTime()
    {
        int calls = 0;
        // The delay is three frame steps plus 1 ms. The call must not have run after one frame,
        // must run once by the fifth frame, and must not run again in the three frames after that.
        Scheduler.Delay(() => calls++, 3 * PlayerLoop.frameDeltaTime + 0.001f);

        PlayerLoop.RunFrame();
        Assert.Equal(0, calls);
        PlayerLoop.RunFrames(4);
        Assert.Equal(1, calls);
        PlayerLoop.RunFrames(3);
        Assert.Equal(1, calls);
        // Scheduler is used through static calls, so Clear drops anything still queued before the
        // next fact.
        Scheduler.Clear();
    }

    [Fact]
    public void ListViewSimpleDelegate_FillsListWithCellCountAndRefresh()
    {
        var cellPrefab = new GameObject("Cell", typeof(RectTransform)).AddComponent<ListViewCell>();
        var go = new GameObject("List", typeof(RectTransform));
        ((RectTransform)go.transform).sizeDelta = new Vector2(100f, 200f);
        var content = new GameObject("Content", typeof(RectTransform));
        content.transform.SetParent(go.transform, false);
        // Cells are placed under the ScrollRect's content, which is where the test counts them.
        go.AddComponent<ScrollRect>().content = (RectTransform)content.transform;
        var scroller = go.AddComponent<EnhancedScroller>();
        var list = go.AddComponent<ListViewSimpleDelegate>();
        var filled = new List<int>();
        list.CellPrefab = cellPrefab;
        list.NumberOfCellsDel = () => 3;
        list.CellSizeDel = i => 40f;
        list.CellRefreshDel = (cell, index) => { filled.Add(index); cell.name = "item" + index; };

        // ReloadData asks the list for the count and sizes through its delegates, then refreshes
        // cells 0, 1 and 2 in order.
        scroller.ReloadData();

        Assert.Equal(3, list.GetNumberOfCells(scroller));
        Assert.Equal(40f, list.GetCellViewSize(scroller, 0));
        Assert.Equal(new[] { 0, 1, 2 }, filled);
        Assert.Equal(3, content.transform.childCount);
        Assert.Equal("item2", content.transform.GetChild(2).name);
    }

    [Fact]
    public void QualityConfig_NotifiesListenersOnLevelChange()
    {
        // OnGameStop is called at the start and at the end of the fact, around the listeners it
        // registers.
        QualityConfig.OnGameStop();
        int first = 0, second = 0;
        QualityConfig.ListenQualityChanged(() => first++);
        var node = QualityConfig.ListenQualityChanged(() => second++);

        QualityConfig.QualityLevel = 2;
        // Setting the same level twice notifies listeners only once, so they are told only when
        // the level changes.
        QualityConfig.QualityLevel = 2;
        Assert.Equal(1, first);
        Assert.Equal(1, second);

        // Listeners are removed by the node that ListenQualityChanged returned. After removal only
        // the first listener sees the change to 1.
        QualityConfig.UnlistenQualtiy(node);
        QualityConfig.QualityLevel = 1;
        Assert.Equal(2, first);
        Assert.Equal(1, second);
        QualityConfig.OnGameStop();
    }

    [Fact]
    public void UIFollowTarget_PlacesElementOverWorldTarget()
    {
        var camera = new GameObject("Cam").AddComponent<Camera>();
        var canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
        // The canvas is placed at the screen centre, in world units that match pixels.
        canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        var label = new GameObject("Name", typeof(RectTransform)).AddComponent<UIFollowTarget>();
        label.transform.SetParent(canvas.transform, false);
        var target = new GameObject("Actor").transform;
        // The target is 10 units in front of the default camera and 2 units to its right.
        target.position = new Vector3(2f, 1f, 10f);

        label.Target = target;
        label.Camera = camera;
        label.Canvas = canvas;
        PlayerLoop.RunFrame();

        var screen = camera.WorldToScreenPoint(target.position);
        // After one frame the label's world position matches the target's screen point. Because
        // the point is right of the canvas centre, the local x is not zero.
        Assert.Equal(screen.x, label.transform.position.x, 3);
        Assert.Equal(screen.y, label.transform.position.y, 3);
        Assert.NotEqual(0f, label.transform.localPosition.x);
    }

    [Fact]
    public void UIGrey_GreysAndRestoresGraphic()
    {
        var root = new GameObject("Panel", typeof(RectTransform));
        var image = new GameObject("Icon", typeof(RectTransform)).AddComponent<RawImage>();
        image.transform.SetParent(root.transform, false);
        var own = new Material(Shader.Find("UI/Default"));
        var grey = new Material(Shader.Find("UI/Grey"));
        image.material = own;
        // UIGrey sits on the parent and still switches the child RawImage's material.
        var uiGrey = root.AddComponent<UIGrey>();

        uiGrey.SetIsGrey(true, grey);
        Assert.True(uiGrey.GetIsGrey());
        Assert.Same(grey, image.material);

        // Turning grey off restores the image's own material, not some default one.
        uiGrey.SetIsGrey(false, grey);
        Assert.False(uiGrey.GetIsGrey());
        Assert.Same(own, image.material);
    }

    // The UI calls the modifier on each material rebuild; the clip copy is made once per base material.
    [Fact]
    public void UIClipModifier_KeepsOneClipCopyOfTheBaseMaterial()
    {
        var modifier = new GameObject("Clip").AddComponent<UIClipModifier>();
        var baseMaterial = new Material(Shader.Find("UI/Default"));
        // The copy has the clip keyword while the base material does not. A second call with the
        // same base returns the same copy.
        var clip = modifier.GetModifiedMaterial(baseMaterial);
        Assert.True(clip.IsKeywordEnabled("ENABLE_UI_CLIP"));
        Assert.False(baseMaterial.IsKeywordEnabled("ENABLE_UI_CLIP"));
        Assert.Same(clip, modifier.GetModifiedMaterial(baseMaterial));
    }

    [Fact]
    public void FlowLayoutGroup2_CentresTheLastRowByItsOwnWidth()
    {
        var go = new GameObject("Flow", typeof(RectTransform));
        ((RectTransform)go.transform).sizeDelta = new Vector2(100, 100);
        var flow = go.AddComponent<FlowLayoutGroup2>();
        // Upper-centre alignment centres each row horizontally, and the spacing is set through the
        // private field.
        flow.childAlignment = TextAnchor.UpperCenter;
        Shared.SetField(flow, "spacing", new Vector2(10, 0));
        var xs = new List<RectTransform>();
        foreach (var width in new[] { 40f, 40f, 20f })
        {
            var child = new GameObject("Child", typeof(RectTransform)).GetComponent<RectTransform>();
            child.SetParent(go.transform, false);
            // With the pivot at the top left, anchoredPosition.x is each child's left edge.
            child.pivot = Vector2.up;
            child.gameObject.AddComponent<LayoutElement>().preferredWidth = width;
            xs.Add(child);
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)go.transform);
        // Rows of 40 + 10 + 40 and of 20, each centred in 100.
        Assert.Equal(new[] { 5f, 55f, 40f }, xs.ConvertAll(x => x.anchoredPosition.x));
        Assert.Equal(20f, flow.LastRowWidth);
    }
}

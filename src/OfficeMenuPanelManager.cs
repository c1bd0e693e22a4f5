/*
 * At Start, caches the first PanelGroup on this object or its children, and exposes Panels and
 * Scenes as fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class OfficeMenuPanelManager : MonoBehaviour
{
    public List<GameObject> Panels;
    public List<Scene> Scenes;
    private PanelGroup panelGroup;

    private void Start()
    {
        this.panelGroup = this.transform.GetComponentInChildren<PanelGroup>();
    }
}

/*
 * A UI `Graphic` that builds no vertices and ignores dirty marks, so it draws nothing.
 */
using UnityEngine.UI;
using System.Collections.Generic;

public class NoDrawingRayCast : Graphic {

	public override void SetMaterialDirty() { }
	public override void SetVerticesDirty() { }

	protected override void OnFillVBO(List<UnityEngine.UIVertex> vbo)
	{
		vbo.Clear();
	}
}

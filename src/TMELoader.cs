/*
 * Reads a tile map XML asset from Resources into a list of integer grids, one per layer, and
 * answers lookups by layer index. Loader replaces the list, then for each <layer> child of every
 * <map> element builds a Layer2D sized from its width and height attributes and fills it from its
 * nested text, split into lines and comma-separated values. The getters index that list, so Loader
 * must run first. Values are stored as [y, x], and GetMapTip swaps its x, y arguments to match.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
 
[SerializeField]
public class TMELoader : MonoBehaviour {
	[SerializeField]
	private List<Layer2D> layers;
	public class Layer2D {
		public int width;
		public int height;
		private int[,] _vals;
		private Layer2D() {
		}
		public Layer2D(int width, int height) {
			Create(width, height);
		}
		public void Create(int width, int height) {
			this.width = width;
			this.height = height;
			// The first index is the row (0 to height-1) and the second is the column, so any
			// index outside these ranges throws.
			_vals = new int[height, width];
		}
		// [y,x] 形式でアクセスできるようにする
		public int this[int y, int x]
		{
			get { return _vals[y,x]; }
			set { _vals[y,x] = value; }
		}
	}

	// mapXML loader
	public void Loader(string levelName) {
		layers = new List<Layer2D>();
#region XML読み取り
		// XMLを開く
		var xmlasset = Resources.Load(levelName) as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.XmlResolver = null;
		xmldoc.LoadXml(xmlasset.text);
		// <map>要素のリストを取得
		XmlNodeList nodelist = xmldoc.GetElementsByTagName("map");
		// <map>要素のノードリストを回して各々に対して何か処理を行う
		foreach(XmlNode node in nodelist) {
			XmlNodeList childlist = node.ChildNodes;
			// 現在ターゲットにしている<map>要素の子供達のノードリストを回して<layer>要素だけ処理を行う
			foreach(XmlNode child in childlist) {
				if(child.Name != "layer") { continue; }
				// 属性値は、属性名がキーで属性値がデータのコレクションを取得できる
				XmlAttributeCollection attr = child.Attributes;
 
 				// layer2Dでそれぞれのwidthとheightをセット
				Layer2D layer = new Layer2D(int.Parse(attr.GetNamedItem("width").Value), int.Parse(attr.GetNamedItem("height").Value));
 
 				// <data>要素
				XmlNode data = child.FirstChild;
 				// <data>内のテキスト部分
				XmlNode text = data.FirstChild;
				// XML内のデータをsplit
				string allData = text.Value;
				int rows=0;
				// Empty lines are skipped, so a leading newline does not shift rows; more lines
				// than height, or more values than width in a row, throws when stored.
				foreach(string row in allData.Split(new string[]{ "\n" }, StringSplitOptions.RemoveEmptyEntries)) {
					int cols=0;
					foreach(string col in row.Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries)) {
						layer[rows,cols] = int.Parse(col);
						cols++;
					}
					rows++;
				}
 				// layers以下に保存
				layers.Add(layer);
			}
		}
#endregion
	}

	public int GetMapTip(int layerIndex, int x, int y){
		return layers[layerIndex][y,x];
	}

	public Layer2D GetMapList(int layerIndex){
		return layers[layerIndex];
	}

	public int GetWidth(int layerIndex){
		return layers[layerIndex].width;
	}

	public int GetHeight(int layerIndex){
		return layers[layerIndex].height;
	}

}

/*
 * Stores a 2D or 3D grid of values in one flat array. GetItemIndex checks each coordinate against
 * the dimensions and turns it into a flat index. The coordinate indexers go through GetItemIndex
 * to the flat indexer, and enumeration walks the array in storage order. The dimensions are fixed
 * at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ArrayMap<T> : IEnumerable<T> {
	
	/// <summary>
	/// Backing storage whose length is the product of the constructor's dimensions; the
	/// parameterless constructor leaves it unassigned.
	/// </summary>
	private T[] _items;
	private int _width;
	private int _height;
	private int _depth;
	
	// default arraymap
	public ArrayMap() {
		
	}
	
	// 2D array
	public ArrayMap(int width, int height) {
		_width = width;
		_height = height;
		_items = new T[_width * _height];
	}
	
	// 3D array
	public ArrayMap(int width, int height, int depth) {
		_width = width;
		_height = height;
		_depth = depth;
		_items = new T[_width * _height * _depth];
	}
	
	

	// Helpers -----------------------------------------------------------------
	IEnumerator IEnumerable.GetEnumerator() {
		return GetEnumerator();
	}
	
	public int GetItemIndex(int x, int y) {
		if (x < 0 || x >= _width) {
			throw new System.IndexOutOfRangeException("X is out of range");
		}
		if (y < 0 || y >= _height) {
			throw new System.IndexOutOfRangeException("Y is out of range");
		}
		// Row-major layout: with width 4, (1, 2) maps to 2 * 4 + 1 = 9.
		return y * _width + x;
	}

	public int GetItemIndex(int x, int y, int z) {
		if (x < 0 || x >= _width) {
			throw new System.IndexOutOfRangeException("X is out of range");
		}
		if (y < 0 || y >= _height) {
			throw new System.IndexOutOfRangeException("Y is out of range");
		}
		if (z < 0 || z >= _depth) {
			throw new System.IndexOutOfRangeException("Z is out of range");
		}
		// Unlike the 2D layout, x varies slowest and z fastest: with height 3 and depth 2, (1, 2,
		// 1) maps to 1 * 6 + 2 * 2 + 1 = 11.
		return x * _height * _depth + y * _depth + z;
	}

	public int Count() {
		return _items.Length;
	}

	public int Length {
		get {return _items.Length;}
	}
	
	public int GetWidth() {
		return _width;
	}
	
	public int GetHeight() {
		return _height;
	}
	
	public int GetDepth() {
		return _depth;
	}
	

	// Indexers ----------------------------------------------------------------
	
	public T this[int x, int y] {
		get { return this[GetItemIndex(x, y)]; }
		set { this[GetItemIndex(x, y)] = value; }
	}

	public T this[int x, int y, int z] {
		get { return this[GetItemIndex(x, y, z)]; }
		set { this[GetItemIndex(x, y, z)] = value; }
	}

	/// <summary>
	/// Flat access skips the per-dimension checks; only the array's own bounds apply.
	/// </summary>
	public T this[int index] {
		get { return _items[index]; }
		set { _items[index] = value; }
	}

	// Enumerator
	public IEnumerator<T> GetEnumerator() {
		foreach (T item in _items) {
			yield return item;
		}
	}

	/// <summary>
	/// Returns the backing array itself, so writes to it change the map.
	/// </summary>
	public T[] ToArray() {
		return _items;
	}
}

/// <summary>
/// Stores the sizes of up to 100 consecutive list items, with their offsets from the chunk's start
/// kept as lazily rebuilt prefix sums. dirtyIndex marks the first stale offset: SetItemSize lowers
/// it and UpdateOffsets rebuilds from that point. baseOffset and endOffset place the chunk in the
/// whole list and are set by the caller.
/// </summary>
public class ItemSizeChunk
{
	public float[] sizes;

	public float[] offsets;

	public int count;

	public float totalSize;

	public float baseOffset;

	public float endOffset;

	public int chunkIndex;

	private float defaultItemSize;

	private int dirtyIndex = 100;

	public ItemSizeChunk(int index, float itemSize)
	{
		chunkIndex = index;
		defaultItemSize = itemSize;
		Reset();
	}

	public void Reset()
	{
		sizes = new float[100];
		if (defaultItemSize != 0f)
		{
			for (int i = 0; i < sizes.Length; i++)
			{
				sizes[i] = defaultItemSize;
			}
		}
		offsets = new float[100];
		offsets[0] = 0f;
		count = 100;
		totalSize = defaultItemSize * (float)sizes.Length;
		if (defaultItemSize != 0f)
		{
			// With a nonzero default every offset after the first is stale. With zero sizes the
			// all-zero offsets are already correct.
			dirtyIndex = 0;
		}
		else
		{
			dirtyIndex = 100;
		}
	}

	public float GetItemOffset(int index)
	{
		return baseOffset + offsets[index];
	}

	public bool HasDirtyOffsets()
	{
		return dirtyIndex < count;
	}

	public float SetItemSize(int index, float size)
	{
		float oldSize = sizes[index];
		if (oldSize == size)
		{
			return 0f;
		}
		sizes[index] = size;
		if (index < dirtyIndex)
		{
			dirtyIndex = index;
		}
		float change = size - oldSize;
		totalSize += change;
		return change;
	}

	public void SetCount(int newCount)
	{
		if (count != newCount)
		{
			count = newCount;
			RecalculateTotal();
		}
	}

	public void RecalculateTotal()
	{
		totalSize = 0f;
		for (int i = 0; i < count; i++)
		{
			totalSize += sizes[i];
		}
	}

	public int FindItemIndex(float position)
	{
		if (count == 0)
		{
			return -1;
		}
		int low = 0;
		int high = count - 1;
		while (low <= high)
		{
			int mid = (low + high) / 2;
			float start = offsets[mid];
			float end = start + sizes[mid];
			// A position on a shared boundary matches two items, and the search returns whichever
			// it probes first.
			if (start <= position && end >= position)
			{
				return mid;
			}
			if (position > end)
			{
				low = mid + 1;
			}
			else
			{
				high = mid - 1;
			}
		}
		return -1;
	}

	public void UpdateOffsets()
	{
		if (dirtyIndex < count)
		{
			// Offset 0 stays zero, so the rebuild starts at item 1 at the earliest. For example,
			// with sizes of 20, offsets[3] becomes 60.
			int first = ((dirtyIndex >= 1) ? dirtyIndex : 1);
			for (int i = first; i < count; i++)
			{
				offsets[i] = offsets[i - 1] + sizes[i - 1];
			}
			dirtyIndex = count;
		}
	}
}

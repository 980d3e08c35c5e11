/*
 * Static formatting helpers that turn second counts, floats and large integers into short display
 * strings, and that fit a sprite's size into a box; the int overload of ShortenNumberText widens
 * to long and defers to the long one.
 */
using System;
using UnityEngine;

public static class Converters
{
	public const long Trillion =1000000000000L;
	public const long Billion = 1000000000L;
	
	/// <summary>
	/// Builds up to unitCount parts, largest unit first, and stops at the first zero unit after one
	/// has been shown: 3700 with unitCount 2 gives "1h 1m", and 86460 gives "1d" because its hours
	/// are zero.
	/// </summary>
	public static string UnitTimerText(this int value, bool showSecond=false, int unitCount=1)
	{	
		TimeSpan timepsan = TimeSpan.FromSeconds(Convert.ToDouble(value));
		string time = string.Empty;
		int count = unitCount;
		bool hasValue = false;
		string lastSeparate = string.Empty;
		string separate = string.Empty;

		if (count>0 && timepsan.TotalDays >= 1)
		{
			time += string.Format("{0}d", (int)timepsan.TotalDays);
			count--;
			lastSeparate = " ";
			hasValue = true;
		}

		if (count>0 && timepsan.Hours > 0)
		{
			time += string.Format("{0}{1}h", lastSeparate, timepsan.Hours);
			count--;
			separate = " ";
			hasValue = true;
		}
		else if (hasValue)
		{
			return time;
		}

		if (count>0 && timepsan.Minutes > 0)
		{
			time += string.Format("{0}{1}m", separate, timepsan.Minutes);
			count--;
		}
		else if (hasValue)
		{
			return time;
		}

		// Reached with nothing shown only for values under a minute: gives "<1m", or the seconds
		// when showSecond is set, so zero seconds gives an empty string.
		if (count>0 && !hasValue) 
		{
            count--;
			if (!showSecond)
            {
				time += "<1m";
            }
			else if (timepsan.Seconds > 0)
            {
				time += string.Format("{0}s", timepsan.Seconds);
            }	
        }

		return time;
	}

	/// <summary>
	/// Uses only the minute and second components, so hours drop out: 3725 gives "02:05".
	/// </summary>
	public static string TimerText(int value)
	{	
		TimeSpan timepsan = TimeSpan.FromSeconds(Convert.ToDouble(value));
		return string.Format("{0:00}:{1:00}", timepsan.Minutes, timepsan.Seconds);
	}

	public static string FloatText(this float value)
	{
        // decimal.Round defaults to banker's rounding; whole results print without a decimal, e.g.
        // 3.0 gives "3".
        decimal decimalValue = decimal.Round((decimal)value, 1);
        if (decimalValue % 1.0m == 0.0m)
        {
			return string.Format("{0:0}", decimalValue);
        }
        return string.Format("{0:0.0}", decimalValue);
	}
    public static string ShortenNumberText(this int value)
    {
        return ShortenNumberText((long)value);
    }

    /// <summary>
    /// Integer division truncates to two decimals before dividing by 100f: 1234567 gives 123, then
    /// "1.23M"; exact multiples skip decimals, e.g. 2000 gives "2K"; values below 1000, negatives
    /// included, print as they are.
    /// </summary>
    public static string ShortenNumberText(this long value)
    {
        if(value >= Trillion)
        {
            if(value % Trillion == 0)
            {
                return (value / Trillion).ToString() + "T";
            }
            return (value / (Billion*10) / 100f).ToString("n2") + "T";
        }
        else if(value>= Billion)
        {
            if (value % Billion == 0)
            {
                return (value / Billion).ToString() + "B";
            }
            return (value / (1000000*10) / 100f).ToString("n2") + "B";
        }
        else if(value>=1000000)
        {
            if (value % 1000000 == 0)
            {
                return (value / 1000000).ToString() + "M";
            }
            return (value / (1000*10) / 100f).ToString("n2") + "M";
        }
        else if(value< 1000)
        {
            return value.ToString();
        }

        if (value % 1000 == 0)
        {
            return (value / 1000).ToString() + "K";
        }
        return (value / 10 / 100f).ToString("n2") + "K";
    }
	public static Vector2 GetSpriteResize(this Sprite sprite, float maxWidth, float maxHeight)
    {
        if (sprite == null)
        {
            return new Vector2(maxWidth, maxHeight);
        }
        Vector2 size = Vector2.zero;
        // Square or wide sprites take maxWidth and scale the height, e.g. 200x100 at maxWidth 50
        // gives 50x25; tall sprites take maxHeight.
        if(sprite.rect.width >= sprite.rect.height)
        {
            size.x = maxWidth;
            size.y = (maxWidth * sprite.rect.height) / sprite.rect.width;
        }
        else
        {
            size.x = (maxHeight * sprite.rect.width) / sprite.rect.height;
            size.y = maxHeight;
        }
        return size;
    }
}

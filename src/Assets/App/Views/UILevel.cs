/*
 * A single level tile. UpdateInfo copies a Level's index, name, star count and lock flag into
 * write-only properties that drive the tile's text and images. It also wires the background button
 * to report the level index through OnClickLevel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UILevel : MonoBehaviour
{
    [SerializeField] private Button btnBg;
    [SerializeField] private Image imgLock;
    [SerializeField] private Image[] imgStars;
    public Action<int> OnClickLevel;
    [SerializeField] private Text txtLevel;
    [SerializeField] private Text txtName;

    public int Star
    {
        set
        {
            foreach (var img in imgStars)
            {
                img.gameObject.SetActive(false);
            }
            // Out-of-range values, such as 0 or more than imgStars.Length, leave every star
            // hidden; value 2 shows stars 0 and 1.
            if (value > 0 && value <= imgStars.Length)
            {
                for (var i = 0; i < imgStars.Length; i++)
                {
                    imgStars[i].gameObject.SetActive(value > i);
                }
            }
        }
    }

    public bool Lock
    {
        set
        {
            imgLock.gameObject.SetActive(value);
        }
    }

    public string Name
    {
        set
        {
            txtName.text = value;
        }
    }

    public int Level
    {
        set
        {
            // A level of zero or below leaves the previous txtLevel text unchanged.
            if (value > 0)
            {
                txtLevel.text = value.ToString();
            }
        }
    }

    public void UpdateInfo(Level lev)
    {
        Level = lev.Index;
        Name = lev.Name;
        Star = lev.Star;
        Lock = lev.Lock;
        // Listeners accumulate: each UpdateInfo call adds one more, and each closure keeps the lev
        // it was given.
        btnBg.onClick.AddListener(() =>
        {
            if (OnClickLevel != null)
            {
                OnClickLevel(lev.Index);
            }
        });
    }
}

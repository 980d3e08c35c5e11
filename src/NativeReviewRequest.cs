/*
 * Offers a static RequestReview call that returns without doing anything.
 */
using UnityEngine;

public class NativeReviewRequest
{
    public static void RequestReview()
    {
    }
}

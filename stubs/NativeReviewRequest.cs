// Stand-in for the NativeReviewRequest plug-in, the store's review prompt: prints that a review was asked for.
using UnityEngine;

public static class NativeReviewRequest
{
    public static void RequestReview() { Engine.Service("NativeReviewRequest", "RequestReview()"); }
}

/*
 * Scores how alike two texts are. It tokenizes both texts, weights each token by its term
 * frequency times an inverse document frequency built from just those two texts, and returns the
 * cosine of the two weight vectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Button;

namespace Charting
{
    class TextSimilarity
    {
        private static string stopWords = Support.StringTable.ovp();

        private static string splitPattern = Support.StringTable.olb();

        public static List<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            string[] parts = System.Text.RegularExpressions.Regex.Split(text, splitPattern);
            // Only the first character of GetString33 is used as the stop-word separator, and
            // stop-word matching is exact and case-sensitive.
            string[] stopWordList = stopWords.Split(Support.StringTable.GetString33()[0]);

            if (parts != null && parts.Length != 0)
                foreach (string part in parts)
                    if (part.Length > 0 && !stopWordList.Contains(part)) tokens.Add(part);

            return tokens;
        }

        public static Dictionary<string, double> TermFrequency(List<string> tokens)
        {
            Dictionary<string, double> frequencies = new Dictionary<string, double>();
            double count = tokens.Count;

            foreach (string token in tokens)
                if (frequencies.ContainsKey(token))
                    frequencies[token] += (1d / count);
                else
                    frequencies[token] = (1d / count);

            return frequencies;
        }

        public static Dictionary<string, double> InverseDocumentFrequency(List<List<string>> documents)
        {
            Dictionary<string, double> counts = new Dictionary<string, double>();
            double documentCount = documents.Count;

            foreach (var document in documents)
                foreach (var term in document.Distinct())
                    if (counts.ContainsKey(term))
                        counts[term] += 1;
                    else
                        counts[term] = 1;

            var terms = counts.Keys;

            Dictionary<string, double> idf = new Dictionary<string, double>();

            foreach (string term in terms)
                idf[term] = documentCount / counts[term];

            return idf;
        }

        public static Dictionary<string, double> TfIdf(List<string> tokens, Dictionary<string, double> idf)
        {
            Dictionary<string, double> weights = new Dictionary<string, double>();
            var tf = TermFrequency(tokens);

            foreach (string term in tf.Keys)
            {
                // Every token must be in idf or the indexer throws; Similarity guarantees this by
                // building idf from both token lists.
                weights[term] = tf[term] * idf[term];
            }

            return weights;
        }

        public static double DotProduct(Dictionary<string, double> first, Dictionary<string, double> second)
        {
            double sum = 0;

            foreach (string key in first.Keys)
                if (second.ContainsKey(key))
                    sum += first[key] * second[key];

            return sum;
        }

        public static double Magnitude(Dictionary<string, double> vector)
        {
            return Math.Sqrt(DotProduct(vector, vector));
        }

        public static double CosineSimilarity(Dictionary<string, double> first, Dictionary<string, double> second)
        {
            // If either text yields no tokens, its magnitude is 0, so the result is 0/0, which is
            // NaN.
            return DotProduct(first, second) / (Magnitude(first) * Magnitude(second));
        }

        /// 1 -> exact; 0->nothing
        public static double Similarity(string first, string second)
        {
            List<string> firstTokens = Tokenize(first);
            List<string> secondTokens = Tokenize(second);
            Dictionary<string, double> idf = InverseDocumentFrequency(new List<List<string>> { firstTokens, secondTokens });
            Dictionary<string, double> firstWeights = TfIdf(firstTokens, idf);
            Dictionary<string, double> secondWeights = TfIdf(secondTokens, idf);

            // Example: tokens a, b against a, c give weights a 0.5 and b 1 against a 0.5 and c 1;
            // the dot product of 0.25 over 1.25 gives 0.2.
            return CosineSimilarity(firstWeights, secondWeights);
        }
    }
}

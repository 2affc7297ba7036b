[{"Key":"M","Caption":"男"},{"Key":"F","Caption":"女"}]

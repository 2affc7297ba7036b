[{"Key":"Kg","Caption":"千克"},{"Key":"HKg","Caption":"斤"},{"Key":"50g","Caption":"两"},{"Key":"g","Caption":"克"},{"Key":"1000ml","Caption":"升"},{"Key":"ml","Caption":"毫升"}]
